using UnityEngine;
using System;

/// <summary>
/// Light tab record; tab_name is an int here, unlike HKActivityData.
/// </summary>
[Serializable]
public class HKWelfareSimpleData
{
    public int id;
    public int type;                //类型  1：福利    2：返利   3：资源下载
    public int welfare_type;        //二级分类
    /// <summary>
    /// An int here, while the other tab classes use a string.
    /// </summary>
    public int tab_name;            //tab名
    public bool showTip;               //是否显示红点
    public int time_type;        //显示时间类型
}
