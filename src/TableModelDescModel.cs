/*
 * One row of a description table, keyed by id alone: PRIMARY_KEY reads and writes id, and LUID is
 * id as text.
 */
using System;

/// <summary>
/// 说明文字表的一行
/// </summary>
[Serializable]
public class TableModelDescModel : HKDataModelInterface
{
    public int id;
    public string content_i18n;//说明内容

    #region HKDataModelInterface implementation

    public int PRIMARY_KEY
    {
        get { return id; }
        set { id = value; }
    }

    public int ASSIST_KEY
    {
        // Always -1, since the setter drops any value written.
        get { return -1; }
        set {  }
    }

    public string LUID
    {
        get { return id.ToString(); }
        set { }
    }

    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        return false;
    }

    #endregion
}
