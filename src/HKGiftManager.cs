/*
 * Stores per-day gift records and finds them by day or state. Each HKGiftData fills itemList from
 * a reward string assigned to giftItemStr. HKGiftDataManager only searches giftDataList and never
 * fills it.
 */
using System.Collections.Generic;

public class HKGiftData
{
    public int day;
    public int state;
    public List<KeyValuePair<int, int>> itemList = new List<KeyValuePair<int, int>>();
    public int diamond;
    public int gold;

    public string giftItemStr
    {
        set { parseGift(value); }
    }

    /// <summary>
    /// Adds one (item, count) pair per segment, so "123*2;34*2" adds (123,2) and (34,2). itemList
    /// is never cleared, so a second assignment adds to the first one. Null or empty input adds
    /// nothing.
    /// </summary>
    public void parseGift(string _str)
    {
        if (string.IsNullOrEmpty(_str))
        {
            return;
        }
        HKDebug.Log("登录礼包:" + _str);
        string[] arr = _str.Split(';');
        foreach (string t_str in arr)
        {
            // Skips empty segments, such as the one after a trailing ';'.
            if (string.IsNullOrEmpty(t_str))
            {
                continue;
            }
            //123*2;34*2
            string[] rewords = t_str.Split('*');
            // A segment without '*' or with non-numeric text throws here.
            itemList.Add(new KeyValuePair<int, int>(int.Parse(rewords[0]), int.Parse(rewords[1])));
        }
    }
}

public class HKGiftDataManager : HKSingletonMonoBehaviour<HKGiftDataManager>
{
    public List<HKGiftData> giftDataList = new List<HKGiftData>();
    public int giftNum = 0;
    /// <summary>
    /// 获取礼包数据
    /// </summary>
    /// <param name="day"></param>
    /// <returns></returns>
    public HKGiftData GetGiftByDay(int day)
    {
        // Returns the first record whose day matches, or null if none does.
        for (int i = 0; i < giftDataList.Count; i++)
        {
            if (giftDataList[i].day == day)
            {
                return giftDataList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 判断是否有可以领取的礼包
    /// </summary>
    /// <returns></returns>
    public bool HasActiveGift()
    {
        for (int i = 0; i < giftDataList.Count; i++)
        {
            // Returns true at the first record with state 0.
            if (giftDataList[i].state == 0)
            {
                return true;
            }
        }
        return false;
    }
}
