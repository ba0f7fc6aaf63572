/*
 * Holds the rows of the guide_recommend table as GuideRecommendModel objects in Datas, which
 * GetDatas hands to the HKScriptableObject base. Each row is keyed by id, "id" is reported as the
 * server primary column name, and null is reported as the assist column name.
 */
using System;
using System.Collections.Generic;

public class HKTableGuideRecommendModel : HKScriptableObject<GuideRecommendModel>
{
	public List<GuideRecommendModel> Datas = new List<GuideRecommendModel>();
    protected override List<GuideRecommendModel> GetDatas()
    {
        return Datas;
    }
    public override string GetPrimaryNameByServer()
    {
        return "id";
    }
        
    public override string GetAssistNameByServer()
    {
        return null;
    }
}


//GuideRecommendModel对应guide_recommend.xls表
[Serializable]
public  class GuideRecommendModel :HKDataModelInterface
{
	public int id;
	public int type;
	public int level;
	public int value;
	//自定义 Field结束
 	public int ASSIST_KEY { get; set; }
	//service sync使用，作为unique ID，一般是填PRIMARY_KEY
    public string LUID
    {
        get 
        { 
		// The key as text, e.g. id 12 gives "12".
		return id.ToString();
         }
        // The setter drops any assigned value, so LUID always follows id.
        set { }
    }
    public int PRIMARY_KEY
    {
        get { return id; }
        set { id = value; }
    }
    //根据 serverfiled 赋值 ，可以初始化 modle里 服务器没有 仅客户端使用的字段
    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        // Returns false for every field name and value and changes nothing on the row.
        return false;
    }
}
