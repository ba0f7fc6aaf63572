using System;
using System.Globalization;
using System.Reflection;
using HKNetCore;

/// <summary>
/// 100011 游戏参数: fills HKGameParam, which nothing else sets; s count, then count pairs of
/// str name (an HKGameParam field, e.g. "social_friend_limit") and str value ("1"/"0" for a bool).
/// Unknown names are logged and skipped.
/// </summary>
public class C100011_GameParam
{
    public static void parseData()
    {
        int count = HKNetWorkMessageBack.ReadShort();
        for (int i = 0; i < count; i++)
        {
            string name = HKNetWorkMessageBack.ReadString();
            string value = HKNetWorkMessageBack.ReadString();
            FieldInfo field = typeof(HKGameParam).GetField(name, BindingFlags.Public | BindingFlags.Static);
            if (field == null)
            {
                HKDebug.Warring("100011 游戏参数: 未知参数 " + name);
                continue;
            }
            field.SetValue(null, field.FieldType == typeof(bool) ? (object)(value == "1") : Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
        }
    }
}
