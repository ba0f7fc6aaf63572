/*
 * Serialized config asset holding guide-explain rows. syncFields lists the column names, and
 * GetPrimaryNameByServer names "id" as the primary column. Each row exposes its id as PRIMARY_KEY,
 * while ASSIST_KEY and LUID are plain auto-properties with no tie to the row's fields.
 */
using System.Collections.Generic;
using LitJson;

[System.Serializable]
public class HKTableGuideExplainModel : HKScriptableObject<Table_GuideExplainModel>
{
    /// <summary>
    /// Column names, in order: id, then the three i18n text keys.
    /// </summary>
    public static string[] syncFields = new string[]
       {
            "id",
            "option_i18n",
            "title_i18n",
            "content_i18n",
       };

    public List<Table_GuideExplainModel> Datas = new List<Table_GuideExplainModel>();

    public override string GetPrimaryNameByServer()
    {
        return "id";
    }

    protected override List<Table_GuideExplainModel> GetDatas()
    {
        return Datas;
    }
}

[System.Serializable]
public class Table_GuideExplainModel : HKDataModelInterface
{
    /// <summary>
    ///  引导序号
    /// </summary>
    public int id;
    /// <summary>
    ///  选项 I18N
    /// </summary>
    public string option_i18n;
    /// <summary>
    ///  步骤标题
    /// </summary>
    public string title_i18n;
    /// <summary>
    ///  步骤内容
    /// </summary>
    public string content_i18n;

    public int PRIMARY_KEY
    {
        get
        {
            return id ;
        }
        set
        {
           this.id =  value;
        }
    }

    /// <summary>
    /// Auto-property defaulting to 0 and not linked to any field; LUID below likewise defaults to
    /// null.
    /// </summary>
    public int ASSIST_KEY
    {
        get;
        set;
    }

    public string LUID
    {
        get;
        set;
    }

    /// <summary>
    /// Only "id" is handled, and it returns true. The value is unboxed with (int), so a boxed long
    /// or a string throws InvalidCastException. Any other field name returns false.
    /// </summary>
    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {

        if (_filedName == "id")
        {
            this.id = (int)_fieldValue;
            return true;
        }
        
        return false;
    }
}
