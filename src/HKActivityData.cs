using System;
/// <summary>
/// 玩家UI状况
/// </summary>
[Serializable]
public class HKActivityData
{
    public int id;              //id   
    /// <summary>
    /// Keyed by welfare_type in the manager, so this must be unique across all types.
    /// </summary>
    public int type;                //类型  1：福利    2：返利   3：资源下载
    public byte welfare_type;        //二级分类
    public string tab_name;            //tab名
    public bool showTip;               //是否显示红点
    public int time_type;        //显示时间类型
    public string pic1;     //image1的资源路径
}
