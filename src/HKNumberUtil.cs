/*
 * Formats integer amounts in Chinese short form using 万 (10,000) and 亿 (100,000,000).
 * ItemValueFormat switches to 万 at 100,000 and can drop a small 万 part. The gold and diamond
 * formatters switch at 10,000,000, can round up or down, and always write both parts above 亿.
 */
using UnityEngine;

public class HKNumberUtil
{
    /// <summary>
    /// 值格式化文本
    /// </summary>
    /// <param name="itemValue"></param>
    /// <returns></returns>
    public static string ItemValueFormat(int itemValue)
    {
        string _barrierRewardNumber = string.Empty;
        if (itemValue < 100000)
        {
            // Values below 100,000, negatives included, are shown as plain digits.
            _barrierRewardNumber = itemValue.ToString();
        }
        else if (itemValue < 100000000)
        {
            // Truncates to whole 万: 123456 gives "12万".
            _barrierRewardNumber = Mathf.FloorToInt(itemValue * 0.0001f) + "万";
        }
        else
        {
            // Splits off whole 亿 and keeps the rest: 234567890 gives _yi 2 and _wan 34567890. An
            // int caps _yi at 21.
            int _yi = Mathf.FloorToInt(itemValue * 0.00000001f);
            int _wan = itemValue - (_yi * 100000000);

            _barrierRewardNumber = _yi + "亿";
            // The 万 part appears only when the remainder is at least 10万. 150000000 gives
            // "1亿5000万", while 100050000 gives just "1亿".
            if (_wan >= 100000)
                _barrierRewardNumber += Mathf.FloorToInt(_wan * 0.0001f) + "万";
        }
        return _barrierRewardNumber;
    }

    //金币格式化 且显示最近越精确
    public static string ItemValueFormat_Gold(int itemValue, bool IsCeilToInt)
    {
        string _barrierRewardNumber = string.Empty;
        // Below 10,000,000 the digits are shown unchanged.
        if (itemValue < 10000000)
        {
            _barrierRewardNumber = itemValue.ToString();
        }
        else if (itemValue < 100000000)
        {
            int bw;
            if (IsCeilToInt)
            {
                // For example, 12345678 gives 1235万 when rounding up and 1234万 when rounding down.
                bw = Mathf.CeilToInt(itemValue / 10000f);
            }
            else
            {
                bw = Mathf.FloorToInt(itemValue / 10000f);
            }
            _barrierRewardNumber = bw + "万";
        }
        else
        {
            int _yi;
            int _wan;
            if (IsCeilToInt)
            {
                // For rounding up, the value is first raised to the next whole 万, for example
                // 100000001 becomes 100010000, giving "1亿1万".
                int remainder = itemValue % 10000;
                if(remainder>0)
                {
                    itemValue = Mathf.FloorToInt(itemValue * 0.0001f + 1.0f) * 10000; 
                }
                _yi = itemValue / 100000000;
                // After the raise the remainder is a whole multiple of 10,000, so the ceiling only
                // converts it to a count of 万.
                _wan = Mathf.CeilToInt((itemValue % 100000000f) / 10000f);
            }
            else
            {
                // For example, 123456789 gives "1亿2345万". An exact 100000000 gives "1亿0万", because
                // both parts are always written.
                _yi = Mathf.FloorToInt(itemValue / 100000000f);
                _wan = Mathf.FloorToInt((itemValue % 100000000f) / 10000f);
            }
            _barrierRewardNumber = _yi + "亿" + _wan + "万";
        }
        return _barrierRewardNumber;
    }

    //钻石格式化 且显示最近越精确
    public static string ItemValueFormat_Diamond(int itemValue, bool IsCeilToInt)
    {
        // Same logic as ItemValueFormat_Gold step for step, so any change must be made in both.
        string _barrierRewardNumber = string.Empty;
        if (itemValue < 10000000)
        {
            _barrierRewardNumber = itemValue.ToString();
        }
        else if (itemValue < 100000000)
        {
            int bw;
            if (IsCeilToInt)
            {
                bw = Mathf.CeilToInt(itemValue / 10000f);
            }
            else
            {
                bw = Mathf.FloorToInt(itemValue / 10000f);
            }
            _barrierRewardNumber = bw + "万";
        }
        else
        {
            int _yi;
            int _wan;
            if (IsCeilToInt)
            {
                int remainder = itemValue % 10000;
                if (remainder > 0)
                {
                    itemValue = Mathf.FloorToInt(itemValue * 0.0001f + 1.0f) * 10000; 
                }
                _yi = itemValue / 100000000;
                _wan = Mathf.CeilToInt((itemValue % 100000000f) / 10000f);
            }
            else
            {
                _yi = Mathf.FloorToInt(itemValue / 100000000f);
                _wan = Mathf.FloorToInt((itemValue % 100000000f) / 10000f);
            }
            _barrierRewardNumber = _yi + "亿" + _wan + "万";
        }
        return _barrierRewardNumber;
    }
}
