/*
 * Holds one welfare or activity item: reward config, progress and completion, plus parsed reward
 * goods. Setting Progress stamps timeMark with Time.time. For style-3 items, canGetReward counts
 * progress as growing one unit per second since that stamp, which
 * HKActivityDataManager.CheckOnLineTime relies on when scheduling refreshes. local_add_goods is
 * filled by SetLocalData.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
[Serializable]
public class HKWelfareData
{
    public int id;
    public int type;                //类型  1：福利    2：返利   3：资源下载
    public int welfare_type;        //二级分类
    public string tab_name;            //tab名
    public string activity_desc;
    public string strValue;
    [NonSerialized]
    public long value;
    public string content_desc;

    public int add_gold;               //实际使用的金币
    public int add_diamond;            //实际使用的点券
    public int add_sp;                   //奖励sp
    public string add_goods;           //奖励物品ID|数量
    public string time = "";          //时间
    public int time_type;        //显示时间类型
    public string show_time="";      //显示时间
    public int style;
    public string pic1 = "";              //进行中图片
    public string pic2 = "";              //已完成图片
    public long dueDate;        //截止时间仅本地计算用到
    public float lastTime;          //剩余时间
    public float timeMark;          //计时器记录点
    /// <summary>
    /// Written only through Progress, so timeMark always matches the last assignment.
    /// </summary>
    long progress;        //当前进度
    public bool isComplete;         //是否完成
    [NonSerialized]
    public Dictionary<int, List<KeyValuePair<int, int>>> local_add_goods = new Dictionary<int, List<KeyValuePair<int, int>>>();
    public void SetLocalData() {
        AnalysisAllLocalData();
    }

    void AnalysisAllLocalData() {
        HKDebug.Log("解析任务数据 taskid = " + id);
        AnalysisData(local_add_goods, add_goods);
    }
    /// <summary>
    /// Entries are split on '#' and each one on '|'. The third field is the dictionary key and the
    /// first two become a pair. For example, "101|5|1#102|2|1" gives {1: [(101,5),(102,2)]}. An
    /// entry with fewer than three fields or non-numeric text throws.
    /// </summary>
    void AnalysisData(Dictionary<int, List<KeyValuePair<int, int>>> _dic, string _string)
    {
        _dic.Clear();
        string targetString = _string;

        if (!string.IsNullOrEmpty(targetString))
        {
            string[] entries = (targetString.Split('#'));
            foreach (var item in entries)
            {
                string[] temp = item.Split('|');
                int taskId = int.Parse(temp[2]);
                List<KeyValuePair<int, int>> result;
                if (_dic.TryGetValue(taskId, out result))
                {
                    KeyValuePair<int, int> reward = new KeyValuePair<int, int>(int.Parse(temp[0]), int.Parse(temp[1]));
                    result.Add(reward);
                }
                else {
                    result = new List<KeyValuePair<int, int>>();
                    KeyValuePair<int, int> reward = new KeyValuePair<int, int>(int.Parse(temp[0]), int.Parse(temp[1]));
                    result.Add(reward);
                    _dic.Add(taskId, result);
                }
            }
        }
    }

    public long Progress{
        get { 
        return progress;
        }
        set { 
            progress = value;
            timeMark = Time.time;
        }
    }
    /// <summary>
    /// Completed items are never claimable. For style 3, Progress 30 set at Time.time 10 and
    /// checked at 40 gives 60, which is claimable when value is 60 or less.
    /// </summary>
    public bool canGetReward() {
        if (isComplete)
        {
            return false;
        }
        else
        {
            if (style == 3)
            {
                double newValue = (double)Progress + Time.time - timeMark;
                return newValue >= value;
            }
            else
            {
                // Other styles compare stored progress with the target directly.
                return Progress >= value;
            }
        }
    }
}
