/*
 * Static helpers shared by the game's UI and combat code. They turn timestamps and counts into
 * display strings, parse '#'- and '|'-separated config strings, tint NGUI buttons, sprites and
 * labels, and map ids to icons and names. They also report which scene or combat mode is active.
 * The class derives from MonoBehaviour, but every member is static or a nested enum, so no
 * instance is needed. The scene checks read the current scene name through HKToolsUtil and read
 * state from singletons such as HKSpriteManager, HKHuntKillManager and HKUIManager, so their
 * answers change as the player moves between scenes. Broader checks like IsInMorePVP or
 * NextSpellVerifyScene are built by combining the single-scene checks lower in the class.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// 工具类.
/// </summary>
public class CommonTools : MonoBehaviour
{
    // 公会职业id
    public const int GuildGetOrManagerJobId = 7;

    /// <summary>
    /// 关闭 服务器开启的活动    直接隐藏
    /// </summary>
    public static void CloseActivityAll()
    {

        // Walks every value of ActivityTimeConstants, cast to int, and switches each activity off
        // through SwithActivity(key, false).
        foreach (int key in Enum.GetValues(typeof(ActivityTimeConstants)))
        {
            if (key == (int)ActivityTimeConstants.LIMIT_TIME_SHOP)
            {
                // For the limited-time shop only, the validity time is zeroed and the time mark is
                // stamped with the current Time.time before that key is switched off.
                HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().limitTimeShopValidityTime = 0;
                HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().limitTimeShopTimeMark = Time.time;
            }
            C102503_GetActivityAllState_Back.SwithActivity(key, false);

        }
    }

    /// <summary>
    /// Static switch for WriteLog that all callers share: when true, messages go to Debug.LogError;
    /// otherwise they go to HKDebug.Log.
    /// </summary>
    private static bool isLogError = false;

    public static string GetShorDateByJavaTime(long tempTime)
    {
        // Formats only the date part, with no zero padding: 0 becomes "1970 - 1 - 1" after the
        // 8-hour shift in GetDateTimeByJavaTime.
        DateTime time = GetDateTimeByJavaTime(tempTime);
        return string.Format("{0} - {1} - {2}", time.Year, time.Month, time.Day);
    }

    public static DateTime GetDateTimeByJavaTime(long tempTime)
    {
        DateTime startTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
        // The input is milliseconds since 1970-01-01 00:00, and one millisecond is 10,000 ticks. A
        // fixed 8 hours is then added whatever the device's time zone, so 0 gives 1970-01-01
        // 08:00.
        long lTime = startTime.Ticks + tempTime * 10000;
        return new DateTime(lTime).AddHours(8);
    }

    public static string GetZiMuDateStr(int _second) {
        // Picks the largest whole unit and truncates: 45 gives the bare number 45 with no unit,
        // 125 gives 2 followed by "m" in the second color, and 7300 gives 2 with "h". Negative
        // input falls into the first branch. The bracketed hex codes are NGUI color tags, and [-]
        // closes the most recent one.
        string startstr = "[c7e8ef]";
        if (_second < 60) {
            return startstr + _second;
        } else if (_second < 3600) {
            return string.Format("{0}{1}[2fdcd6]{2}[-]", startstr, _second / 60, "m");
        } else {
            return string.Format("{0}{1}[2fdcd6]{2}[-]", startstr, _second / 60 / 60, "h");
        }
    }

    /// <summary>
    /// 秒换算时间格式：XX天XX:XX:XX
    /// </summary>
    /// <returns></returns>
    public static string GetMinTypeBySecond(int second)
    {
        StringBuilder _strB = new StringBuilder();
        TimeSpan ts = new TimeSpan(0, 0, second);
        // Days appear only when nonzero and hours only when nonzero, while minutes and seconds
        // always appear with two digits. So 59 gives "00:59", 3661 gives "01:01:01" and 90061
        // gives "1天01:01:01", while 86461 gives "1天01:01" because its zero hour is dropped.
        if (ts.Days > 0)
        {
            _strB.AppendFormat("{0}{1}", ts.Days, "天");
        }
        _strB.AppendFormat(ts.Hours > 0 ? ts.Hours.ToString("D2") + ":" : string.Empty);
        _strB.AppendFormat(ts.Minutes.ToString("D2") + ":");
        _strB.AppendFormat(ts.Seconds.ToString("D2"));

        if (second > 0 && _strB.Length == 0)
        {
            HKDebug.LogBlue("秒换字符串有误");
        }
        return _strB.ToString();
    }

    // 取小时，向上取整
    public static int GetHourRoundUp(int _second)
    {
        // Whole hours rounded up: 3600 gives 1, 3601 gives 2 and 0 gives 0.
        int days = _second / 3600;
        if (_second % 3600 != 0)
        {
            days = days + 1;
        }
        return days;
    }

    // 取万或亿
    public static string ItemValueFormat(int itemValue )
    {
        string retStr = string.Empty;
        // There are three bands. Below 10,000 the plain number is shown. Below 100,000,000 the
        // value is shown in whole 万 (ten-thousands), truncated, so 123,456 gives "12万". Otherwise
        // it is shown in whole 亿, with the remainder in 万 added only when that remainder is at
        // least 100,000. So 250,000,000 gives "2亿5000万", while 100,050,000 gives just "1亿" because
        // its remainder of 50,000 is under the threshold.
        if (itemValue < 10000)
        {
            retStr = itemValue.ToString();
        }else if(itemValue < 100000000){
            retStr = Mathf.FloorToInt(itemValue * 0.0001f) + "万";
        } else {
            int bayi = Mathf.FloorToInt(itemValue * 0.00000001f);
            int remainNum = itemValue - bayi * 100000000;
            retStr = bayi + "亿";
            if (remainNum >= 100000)
            {
                retStr += Mathf.FloorToInt(remainNum * 0.0001f) + "万";
            }
        }

        return retStr;
    }
    /// <summary>
    /// 	返回一个KeyValue为群，群是一个技能ID，一个配置表中的技能等级
    /// </summary>
    /// <param name="spellStr">81001|2#81002|2</param>
    public static List<KeyValuePair<int, int>> GetMercenSpellByStr(int mercenId, string spellStr)
    {
        List<System.Collections.Generic.KeyValuePair<int, int>> list = new List<KeyValuePair<int, int>>();
        // Returns an empty list, after logging, only when the string holds neither separator; a
        // single entry such as "81001|2" contains '|' and is parsed normally.
        if (!spellStr.Contains("#") && !spellStr.Contains("|"))
        {
            HKDebug.LogBlue((string.Format("错误：招募获得的{0}佣兵技能为0",mercenId)));
            return list;
        }
        // spellStr must not be null, and every '#'-segment must be two integers joined by '|'. A
        // segment without '|' or with a non-number throws. "81001|2#81002|2" yields (81001, 2)
        // then (81002, 2), in input order.
        string[] strIds = spellStr.Split('#');
        for (int i = 0; i < strIds.Length; i++)
        {
            string[] strs = strIds[i].Split('|');
            list.Add(new KeyValuePair<int, int>(int.Parse(strs[0]), int.Parse(strs[1])));
        }
        return list;
    }

    /// <summary>
    /// 	解析奖励物品 字符串如下:itemid|num#itemid|num
    /// </summary>
    public static Dictionary<string, string> ParseGoodItem(string itemStr)
    {
        return ParseGoodItem(itemStr, '#', '|');
    }

    /// <summary>
    /// 	解析奖励物品 字符串如下:itemid{split2}num{split1}itemid{split2}num
    /// </summary>
    public static Dictionary<string, string> ParseGoodItem(string itemStr, char split1, char split2)
    {
        System.Collections.Generic.Dictionary<string, string> d = new System.Collections.Generic.Dictionary<string, string>();
        // Null or empty input gives an empty dictionary. Keys stay as the raw id strings and
        // values pass through SetNum, so "1001|5#1002|20000" gives {"1001": "5", "1002": "2万"}. A
        // repeated id makes Dictionary.Add throw, and so does a segment without split2 or with a
        // non-integer count.
        if (string.IsNullOrEmpty(itemStr))
        {
            return d;
        }
        string[] strs = itemStr.Split(split1);
        for (int i = 0; i < strs.Length; i++)
        {
            string[] ts = strs[i].Split(split2);
            d.Add(ts[0], SetNum(int.Parse(ts[1])));
        }
        return d;
    }

    private static string SetNum(int itemNun)
    {
        string a = itemNun.ToString();
        // From 10,000 upward the count is shown in whole 万 using integer division, so 25,000
        // becomes "2万". There is no 亿 band here, so 300,000,000 becomes "30000万".
        if (itemNun >= 10000)
        {
            a = (itemNun / 10000) + "万";
        }
        return a;
    }

    public static bool GetRankingIco(int ranking, out string iconStr)
    {
        iconStr = string.Empty;
        // Only ranks 1 to 3 have an icon. Any other rank returns false with iconStr left empty, so
        // callers should test the return value before using the name.
        if (ranking < 1 || ranking > 3)
        {
            return false;
        }
        switch (ranking)
        {
            case 1:
                iconStr = "UI_Ranking_01";
                return true;
            case 2:
                iconStr = "UI_Ranking_02";
                return true;
            case 3:
                iconStr = "UI_Ranking_03";
                return true;
            default:
                return false;
        }
    }


    public static void SetButtonSpriteName(UIButton btn, string spriteName)
    {
        // The UISprite is optional, but normalSprite is set either way so the button shows this
        // sprite whenever it returns to its normal state.
        if (null != btn.GetComponent<UISprite>())
        {
            btn.GetComponent<UISprite>().spriteName = spriteName;
        }
        btn.normalSprite = spriteName;
    }

    public static void SetButtonSpriteName(UIButton btn, string[] altasType,string spriteName)
    {
        // Same as the overload above, except the sprite is applied through HKIconManager.SetImage
        // with the given altasType array and a false flag.
        if (null != btn.GetComponent<UISprite>())
        {
            HKIconManager.SetImage(btn.GetComponent<UISprite>(), altasType, spriteName,false);
        }
        btn.normalSprite = spriteName;
    }

    public static void SetBtnState(UIButton btn, bool b)
    {
        // The off-state tint (0, 1, 1, 1) removes only the red channel; it is the same color that
        // SetSpriteBlack produces for isBlack.
        Color noClickColor = new Color(0f,1f,1f,1f);
        SetBunState(btn, b, noClickColor);
    }

    public static void SetBunState(UIButton btn, bool b, Color noClickColor)
    {
        // The button must carry a BoxCollider2D and a UISprite, since both are used without a null
        // check. Disabling the collider stops input. The same color is then written to the sprite
        // and to every UIButton state color, so hovering or pressing cannot change the tint. An
        // attached TweenColor gets from and to set to that color, so it animates to the same
        // color.
        btn.GetComponent<BoxCollider2D>().enabled = b;
        Color c = b ? new Color(1f, 1f, 1f, 1f) : noClickColor;
        btn.GetComponent<UISprite>().color = c;
        btn.defaultColor = c;
        btn.hover = c;
        btn.pressed = c;
        btn.disabledColor = c;
        if (btn.GetComponent<TweenColor>() != null)
        {
            TweenColor tc = btn.GetComponent<TweenColor>();
            tc.to = tc.from = c;
        }
    }


    /// <summary>
    /// 将label置灰
    /// </summary>
    /// <param name="_label"></param>
    public static void SetLabelBlack(UILabel _label)
    {
        // 127/255 on each channel, a mid gray; alpha stays at 1 because the three-argument Color
        // constructor is used.
        _label.color = new Color(127f / 255f, 127f / 255f, 127f / 255f);
    }

    /// <summary>
    /// 将sprite置灰
    /// </summary>
    /// <param name="_sprite"></param>
    /// <param name="isBlack"></param>
    public static void SetSpriteBlack(UISprite _sprite, bool isBlack)
    {
        int num = isBlack ? 0 : 255;
        // num / 255 is integer division, so red becomes exactly 0 for isBlack and 1 otherwise;
        // green, blue and alpha are always 1.
        _sprite.color = new Color(num / 255, 1, 1);
    }

    /// <summary>
    /// 	是否弹出item信息框
    /// </summary>
    public static bool IsShowValid(int m_itemId)
    {
        // Diamond, EXP, Gold and Honor get no info popup; every other id, including Integral and
        // GuildMoney, does.
        if (m_itemId == (int)HKTreaSureDefine.TreaSureType.Diamond ||
           m_itemId == (int)HKTreaSureDefine.TreaSureType.EXP ||
           m_itemId == (int)HKTreaSureDefine.TreaSureType.Gold ||
           m_itemId == (int)HKTreaSureDefine.TreaSureType.Honor)
        {
            return false;
        }
        return true;
    }

    public static void ShowItemTips(int m_itemId)
    {
        if (!IsShowValid(m_itemId)) { return; }
        // Opens the item info window through HKUIManager and initialises it with the id; the
        // currencies excluded by IsShowValid return before this.
        GameObject go = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.ItemInfomationWindow, false);
        HKUIItemInfomationWindow itemInfomationWindow = go.GetComponent<HKUIItemInfomationWindow>();
        itemInfomationWindow.Init(m_itemId);
    }

    /// <summary>
    /// 通过TreaSureType获得相应的icon
    /// </summary>
    public static string GetIconByType(HKTreaSureDefine.TreaSureType _type)
    {
        // Any type without an icon returns null rather than an empty string, so callers must check
        // before assigning a sprite name.
        switch (_type)
        {
            case HKTreaSureDefine.TreaSureType.Diamond:
                return "Diamond_icon";
            case HKTreaSureDefine.TreaSureType.Gold:
                return "Coin_icon";
            case HKTreaSureDefine.TreaSureType.EXP:
                return "Exp_icon";
            case HKTreaSureDefine.TreaSureType.Integral:
                return "Nobility_icon";
            case HKTreaSureDefine.TreaSureType.Honor:
                return "Honor_icon";
            case HKTreaSureDefine.TreaSureType.GuildMoney:
                return "UI_Union_Money";
            default:
                return null;
        }
    }

    public static int GetNpcJobsByWindowType(HKUIDefine.WindowType _WindowType)
    {
        // Maps each guild window to a job id from 7 to 13, matching the ids that GetNpcJobIcon and
        // GetNpcJobName understand. Any other window gives 0, which both of those map to an empty
        // string. Ids 1 to 3, 14 and 15 have no window here.
        switch (_WindowType)
        {
            case HKUIDefine.WindowType.GuildManageWindow:
                return GuildGetOrManagerJobId;
            case HKUIDefine.WindowType.GuildAltarWindow:
                return 8;
            case HKUIDefine.WindowType.GuildShopWindow:
                return 9;
            case HKUIDefine.WindowType.GuildWelfareWindow:
                return 10;
            case HKUIDefine.WindowType.GuildTeamWindow:
                return 11;
            case HKUIDefine.WindowType.GuildOfflineRewardsWindow:
                return 12;
            case HKUIDefine.WindowType.GuildHallWindow:
                return 13;
            default:
                return 0;
        }
    }

    public static System.String GetNpcJobIcon(int _local_jobs)
    {
        switch (_local_jobs)
        {
            case 1:
                return "Icon_Title_Inset";
            case 2:
                return "Icon_Title_Compound";
            case 3:
                return "Icon_Title_Hammer";
            case GuildGetOrManagerJobId:
                // Job 7 shares its constant with GetNpcJobsByWindowType. A positive guildId in
                // HKGuildNetData selects Icon_Title_Profile; otherwise Icon_Title_CreateGuilds is
                // used.
                if (HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().guildId > 0)
                {
                    return "Icon_Title_Profile";
                }
                else
                {
                    return "Icon_Title_CreateGuilds";
                }
            case 8:
                return "Icon_Title_GuildAltar";
            case 9:
                return "Icon_Title_GuildShop";
            case 10:
                return "Icon_Title_GuildWelfare";
            case 11:
                return "Icon_NPC_LianYuMiJing";
            case 12:
                return "Icon_Title_Zhanbeiwuzi";
            case 13:
                return "Icon_Title_Jianshedating";
            case 14:
                return "Icon_Title_GuildShop";
            case 15:
                return "Icon_Title_MoJingShop";
            default:
                return string.Empty;
        }
    }

    public static System.String GetNpcJobName(int _local_jobs)
    {
        // Uses the same ids and the same guildId test as GetNpcJobIcon, so the two switches must
        // be changed together to keep names and icons matched.
        switch (_local_jobs)
        {
            case 1:
                return "宝石镶嵌";
            case 2:
                return "宝石合成";
            case 3:
                return "装备强化";
            case GuildGetOrManagerJobId:
                if (HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().guildId > 0)
                {
                    return "我的公会";
                }
                else
                {
                    return "创建公会";
                }
            case 8:
                return "公会祭坛";
            case 9:
                return "公会商城";
            case 10:
                return "公会福利";
            case 11:
                return "炼狱秘境";
            case 12:
                return "战备物资";
            case 13:
                return "建设大厅";
            case 14:
                return "竞技场商店";
            case 15:
                return "魔晶商店";
            default:
                return string.Empty;
        }
    }




    /// <summary>
    /// 获取像素坐标
    /// </summary>
    /// <param name="go"></param>
    /// <returns></returns>
    public static Vector2 GetPostion(GameObject go)
    {
        Vector2 pos = Vector2.zero;
        UIRoot root = NGUITools.FindInParents<UIRoot>(go);
        // Returns (0, 0) when go has no UIRoot above it; otherwise the root serves only as that
        // check.
        if (root == null)
        {
            return pos;
        }
        float pixelSize2 = 1.7777778f / UICamera.mainCamera.orthographicSize;
        // x is fixed at 1920, and y is 1920 times the main UI camera's orthographicSize divided by
        // 1.7777778, rounded up; a size of 1 gives y = 1080.
        int height = Mathf.CeilToInt(1920 / pixelSize2);
        pos.x = Mathf.CeilToInt(1920);
        pos.y = height;
        return pos;
    }





    /////////////*********佣兵功能强化*******////////

    //佣兵共鸣属性
    public static void SetMercenElement(HKMercenBaseData _data, int _element)
    {
        // The model's element code, 1 to 6, picks which per-element field receives the value; any
        // other code writes nothing. GetMercenElementValue reads back the same field for each
        // code.
        switch (_data.model.element)
        {
            case 1:
                _data.model.elment_fire = _element;
                break;
            case 2:
                _data.model.elment_thunder =_element;
                break;
            case 3:
                _data.model.elment_poison =_element;
                break;
            case 4:
                _data.model.elment_light = _element;
                break;
            case 5:
                _data.model.elment_ice = _element;
                break;
            case 6:
                _data.model.elment_wind =_element;
                break; ;
            default:
                break;
        }
    }


    public static string GetMercenElement(HKMercenBaseData _data)
    {
        return GetMercenElement(_data.model);
    }

    public static string GetMercenElement(HKMercenModel model)
    {
        // Label and value come from the field that SetMercenElement writes for that code, so
        // element 1 with elment_fire 30 gives "火 30". Unknown codes give an empty string.
        switch (model.element)
        {
            case 1:
                return string.Format("{0} {1}", "火", model.elment_fire);
            case 2:
                return string.Format("{0} {1}", "电", model.elment_thunder);
            case 3:
                return string.Format("{0} {1}", "毒", model.elment_poison);
            case 4:
                return string.Format("{0} {1}", "光", model.elment_light);
            case 5:
                return string.Format("{0} {1}", "水", model.elment_ice);
            case 6:
                return string.Format("{0} {1}", "风", model.elment_wind);
            default:
                return string.Empty;
        }
    }

    public static int GetMercenElementValue(HKMercenModel model)
    {
        // An unknown element code returns 0, the same as an unset field.
        switch (model.element)
        {
            case 1:
                return model.elment_fire;
            case 2:
                return model.elment_thunder;
            case 3:
                return model.elment_poison;
            case 4:
                return model.elment_light;
            case 5:
                return model.elment_ice;
            case 6:
                return model.elment_wind;
            default:
                return 0;
        }
    }

    public static string GetMercenElementName(HKMercenModel model)
    {
        // Each label ends with a space so a value can be appended directly; unknown codes give an
        // empty string.
        switch (model.element)
        {
            case 1:
                return string.Format("{0} ", "火");
            case 2:
                return string.Format("{0} ", "电");
            case 3:
                return string.Format("{0} ", "毒");
            case 4:
                return string.Format("{0} ", "光");
            case 5:
                return string.Format("{0} ", "水");
            case 6:
                return string.Format("{0} ", "风");
            default:
                return string.Empty;
        }
    }

    public static int GetMercenAddAttr(float resonance_percent,float attrNum )
    {
        // Takes resonance_percent percent of attrNum, truncated toward zero by the int cast: 15
        // and 250 give 37, from 37.5.
        return (int)(resonance_percent / 100 * attrNum);
    }

    /// <summary>
    /// 佣兵共鸣
    /// </summary>
    /// <param name="grade">装备属性</param>
    public static int GetMercenGradePercentage(int grade)
    {
        int percentage = 0;
        // Grades 1 to 5 give 7, 10, 12, 15 and 20 percent, and any other grade gives 0.
        // GetMercenGradeStr uses the same grade scale.
        switch (grade)
        {
            case 1:
                percentage = 7;
                break;
            case 2:
                percentage = 10;
                break;
            case 3:
                percentage = 12;
                break;
            case 4:
                percentage = 15;
                break;
            case 5:
                percentage = 20;
                break;
            default:
                break;
        }
        return percentage;
    }

    public static string GetMercenGradeStr(int grade)
    {
        string str = string.Empty;
        // Letters run D, C, B, A, S for grades 1 to 5; any other grade gives an empty string.
        switch (grade)
        {
            case 1:
                str = "D";
                break;
            case 2:
                str = "C";
                break;
            case 3:
                str = "B";
                break;
            case 4:
                str = "A";
                break;
            case 5:
                str = "S";
                break;
            default:
                break;
        }
        return str;
    }

    /// <summary>
    /// 随机排序 list
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="ListT"></param>
    /// <returns></returns>
    public static List<T> RandomSortList<T>(List<T> ListT)
    {
        // Each item goes in at a random index anywhere in the list, the end included. The final
        // step moves the tail to a random slot, which may be the end again.
        System.Random random = new System.Random();
        // The input list is only read and the result is a new list. Empty input returns an empty
        // list before the final step.
        List<T> newList = new List<T>();
        foreach (T item in ListT)
            newList.Insert(random.Next(newList.Count + 1), item);

        if (newList.Count == 0)
        {
            return newList;
        }

        T temp = newList[newList.Count - 1];
        newList.RemoveAt(newList.Count - 1);
        newList.Insert(random.Next(newList.Count + 1), temp);

        return newList;
    }



    /// <summary>
    /// 公会是否是炼狱秘境工会 0： 不是  per：是
    /// </summary>
    public enum GuildBossResetLevelType
    {
        None = 0,
        Normal = 1,
        Super = 2
    };

    /// <summary>
    /// 模块说明
    /// </summary>
    public enum ModelDescEnum
    {
        GuildMercenHunDonate = 1,     //佣兵技能升级材料来源
        ShiLianDesc = 2,     //试炼之地说明
        RiftDesc = 3,      //时空裂隙说明
    };

    /// <summary>
    /// 内容说明时位置点击坐标
    /// </summary>
    /// 
    public enum ReadTipsType
    {
        JingJiShop = 1,
        GuildShop = 3,
        GuildMercenHun = 4,
    };

    //是否在主城内，判断主城的逻辑使用
    public static bool IsInMainCity()
    {
        // Exact, case-sensitive match against the runtime scene name; the other single-scene
        // checks below follow the same pattern.
        return HKToolsUtil.GetCurrentSceneNameByRuntime() == "HKScene_MainCity";
    }

    /// <summary>
    /// 是否在试炼中，判断试炼中的逻辑使用
    /// </summary>
    public static bool IsInShilian()
    {
        return HKToolsUtil.GetCurrentSceneNameByRuntime() == "HKScene_ShiLianZhiDi";
    }

    public static bool IsInRift()
    {
        //是否在试空裂隙
        return HKToolsUtil.GetCurrentSceneNameByRuntime() == "HKScene_ShiKongLieXi";
    }

    //是否在试空裂隙中，并且当前角色是主角时自动战斗中
    public static bool IsInRiftAutoFight(HKSpriteL spriteL)
    {
        // True only when all three hold: the scene is the rift, the hero auto-fight flag is on,
        // and spriteL has the same Data.id as the hero from HKSpriteManager.
        return IsInRift() && HKCommondSetting.IsHeroAutoInstance &&
            spriteL.Data.id == HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.id;
    }

    //是否在试空裂隙中，并显示开始战斗提示时
    public static bool IsInRiftShowStartFightTips()
    {
        if (false == IsInRift())
        {
            return false;
        }
        // The checks run in order, so GetWindow is reached only when the rift scene window is
        // open. The tip counts only if both that window and its startFightTips object are active
        // in the hierarchy.
        if (false == HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.RiftSceneWin))
        {
            return false;
        }
        HKUIRiftSceneWin riftSceneWin = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.RiftSceneWin, true).GetComponent<HKUIRiftSceneWin>();
        if (!riftSceneWin.gameObject.activeInHierarchy)
        {
            return false;
        }
        if (false == riftSceneWin.startFightTips.gameObject.activeInHierarchy)
        {
            return false;
        }
        return true;
    }

    //局PVE，主角在试炼、集市、竞技场、工会、赏金点时采用特殊逻辑
    public static bool IsInMorePVP(HKSpriteL spriteL)
    {
        // The scene must be the rift, a PvP scene, a multi-PVE scene or a hunt-kill fight, and
        // spriteL's Data.id must equal the hero's.
        if ((IsInRift() || HKApplicationEvent.IsInPvpScene()
            || HKApplicationEvent.IsInMultiPVEScene() || IsInHuntKillFight())
            && spriteL.Data.id == HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.id)
        {
            return true;
        }
        return false;
    }

    //多人pve, 主角和宠物在试炼、集市、竞技场、工会等中
    public static bool IsInMorePVP()
    {
        // Same scene set as the overload above but without the hero check, so it holds for any
        // sprite.
        if (IsInRift() || HKApplicationEvent.IsInPvpScene()
            || HKApplicationEvent.IsInMultiPVEScene() || IsInHuntKillFight())
        {
            return true;
        }
        return false;
    }

    // 释放下一个技能时，本地对场景的判断情况 
    public static bool NextSpellVerifyScene(HKSpriteL owner)
    {
        // The rift is tested before IsInMorePVP, which also covers the rift. In the rift, a
        // HKHeroL owner under auto-fight gets false and every other owner gets true. Elsewhere the
        // result is true in PvP, multi-PVE or hunt-kill fights and false in all other scenes.
        if (IsInRift())
        {
            if (null != owner as HKHeroL && HKCommondSetting.IsHeroAutoInstance)
            {
                return false;
            }
            return true;
        }
        if (IsInMorePVP())
        {
            return true;
        }
        return false;
    }

    //是否显示佣兵切换界面， 在单人、世界boss、炼狱
    public static bool IsShowMercenSwitchWin()
    {
        if (HKApplicationEvent.IsInSignleInstance() || HKApplicationEvent.IsInWorldBossScene()
            || HKApplicationEvent.IsInGuildBossScene())
        {
            return true;
        }
        return false;
    }

    //多人pve，主角伤害，在世界boss、炼狱boss、试空裂隙中
    public static bool IsInMultiPVESceneForJuredDam(HKSpriteL _attacksource)
    {
        // Needs both a scene match (world boss, guild boss or rift) and an attacker that is a
        // HKSpriteMonsterL other than HKMonster_1450.
        if ((HKApplicationEvent.IsInWorldBossScene() //世界boss
            || HKApplicationEvent.IsInGuildBossScene() //炼狱boss
            || IsInRift()) //试空裂隙
            && _attacksource is HKSpriteMonsterL
            && !(_attacksource is HKMonster_1450))
        {
            return true;
        }
        return false;
    }

    //多人pvp中主角的伤害运算规则， 包括猎杀秘石、多人pvp
    public static bool IsInMorePVPHeroJured()
    {
        // Narrower than IsInMorePVP(): the rift and plain PvP scenes are not included.
        if (HKApplicationEvent.IsInMultiPVEScene() || IsInHuntKillFight())
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// 是否猎杀机器人
    /// </summary>
    /// <returns></returns>
    public static bool IsHuntKillRobot(int _roleId)
    {
        // Outside a hunt-kill fight the manager is not consulted and the answer is false.
        if (!IsInHuntKillFight())
        {
            return false;
        }
        return HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().IsHuntKillRobotById(_roleId);
    }

    //是否在大混战场景
    public static bool IsInScuffleScene()
    {
        // The scuffle scene test is exactly the hunt-kill fight test.
        return IsInHuntKillFight();
    }

    /// <summary>
    /// 是否在镇魔塔场景
    /// </summary>
    /// <returns></returns>
    public static bool IsInQueromit()
    {
        return HKToolsUtil.GetCurrentSceneNameByRuntime() == "HKScene_QueRomit";
    }

    /// <summary>
    /// 是否是猎杀秘石
    /// </summary>
    /// <returns></returns>
    public static bool IsInHuntKill()
    {
        return IsInHuntKillMiShi() || IsInHuntKillXueXing();
    }

    /// <summary>
    /// 是否在猎杀秘石PK中
    /// </summary>
    /// <returns></returns>
    public static bool IsInHuntKillFight()
    {
        // IsInHuntKill checks only the two scene names. This method also needs the manager's
        // IsCanSendPostion flag, so a player can be in one of those scenes without being in a
        // fight.
        return HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().IsCanSendPostion && (IsInHuntKillMiShi() || IsInHuntKillXueXing());
    }

    /// <summary>
    /// 是否在猎杀秘石
    /// </summary>
    /// <returns></returns>
    public static bool IsInHuntKillMiShi()
    {
        return HKToolsUtil.GetCurrentSceneNameByRuntime() == "HKScene_LieShaMiShi";
    }

    /// <summary>
    /// 是否在血刑之地
    /// </summary>
    /// <returns></returns>
    public static bool IsInHuntKillXueXing()
    {
        return HKToolsUtil.GetCurrentSceneNameByRuntime() == "HKScene_XueXingZhiDi";
    }

    /// <summary>
    /// 大混战中的攻击目标满足的条件是什么
    /// </summary>
    /// <returns></returns>
    public static bool IsHuntKillTarget(HKSpriteL _soruceSpriteL, HKSpriteL resultSprite)
    {
        // Four conditions must hold first: a scuffle scene, Scuffle power on both sprites, and two
        // different sprites. Then a HKPlayerL attacker may hit the target. A HKMonster_1450 may
        // hit any target except the one whose Data.id equals its parentId, and every other
        // attacker type gets false.
        if (CommonTools.IsInScuffleScene()
                && _soruceSpriteL.power == HKSpriteDefine.HKSpritePower.Scuffle
                && resultSprite.power == HKSpriteDefine.HKSpritePower.Scuffle
                && _soruceSpriteL != resultSprite)
        {
            if (_soruceSpriteL is HKPlayerL
                || (_soruceSpriteL is HKMonster_1450
                    && ((HKMonster_1450)_soruceSpriteL).parentId != resultSprite.Data.id))
            {
                return true;
            }
        }
        return false;
    }

    // 攻击怪物时，不攻击试空裂隙中的水晶怪  true不攻击 false攻击
    public static bool IsMonsterNotKillCrystalForRift(HKSpriteL _soruceSpriteL, HKSpriteL _resultSprite)
    {
        // True means the attack should be skipped: in the rift, a monster attacking a monster
        // whose m_type is Crystal.
        if (IsInRift()
            && _soruceSpriteL is HKSpriteMonsterL
            && _resultSprite is HKSpriteMonsterL
            && (int)_resultSprite.Data.m_type == (int)HKSpriteDefine.HKMonsterTypes.Crystal)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 在猎杀秘石界面上主角攻击效果
    /// </summary>
    /// <param name="_spriteLSource"></param>
    /// <returns></returns>
    public static bool IsHuntKillAttackParams(HKSpriteL _spriteLSource)
    {
        // There is no scene check here. The result is true for the hero, matched by Data.id, or
        // for a HKRobotJuredDam source when HKHuntKillManager marks the local side as the host
        // role.
        return _spriteLSource.Data.id == HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.id ||
            (HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().isHostRole && _spriteLSource is HKRobotJuredDam);
    }

    //是否在单副本场景，包括在单机副本和试炼
    public static bool IsInAutoFightScene()
    {
        if (HKApplicationEvent.IsInSignleInstance() || IsInRift())
        {
            return true;
        }
        return false;
    }

    //是否是pc平台
    public static bool IsPCPlatform()
    {
        // Anything other than Android or iPhone counts as PC, including the editor and desktop
        // players.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return false;
        }
        return true;
    }

    //根据当前等级返回需要显示的文本样式 如： Lv.5
    public static string GetLevelStrForUI(int _level)
    {
        // The prefix and the number get separate color tags, so 5 gives "[7eadb8]Lv.[-][c7e8ef]5";
        // the number's color tag is left open.
        return string.Format("[7eadb8]Lv.[-][c7e8ef]{0}", _level);
    }

    //根据当前等级返回需要显示的文本样式,返回红色的 如： Lv.5
    public static string GetRedLevelStrForUI(int _level)
    {
        // Same layout as GetLevelStrForUI, with the number in red.
        return string.Format("[7eadb8]Lv.[-][ff0000]{0}", _level);
    }

    //活动界面是否需要显示队伍列表
    public static bool IsShowTeamHeroListForLord()
    {
        return HKSingletonMonoBehaviour<HKRiftNetData>.GetInstance().IsShowTeamHeroListForLord();
    }

    public static void ShowGetItemTips(HKItemDataL _itemDataL,int _num)
    {
        ///恭喜获得：{1}*{0}
        HKTipsMsg _temp = HKSingletonMonoBehaviour<HKTipMsgDataManager>.GetInstance().getTipMsg(20052);
        // If tip 20052 is missing, nothing is shown. The list order fixes the placeholder indices:
        // the grade-colored item name is {0} and the count is {1}.
        if(_temp != null)
        {
            List<string> _array = new List<string>();
            _array.Add(HKItemDefine.ColoringWidthGradeFontColor_str(_itemDataL.itemModel.name_i18n,_itemDataL.grade));
            _array.Add(_num.ToString());
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(HKTipsMsg.parseStr(_temp.value,_array), false);
        }
    }

    /// <summary>
    /// 输出日志调试
    /// </summary>
    /// <param name="str"></param>
    public static void WriteLog(string str)
    {
        if (isLogError)
        {
            Debug.LogError(str);
        }
        else
        {
            HKDebug.Log(str);
        }
    }

    public static string getTimeStr()
    {
        // Local time in the current culture's long time format, with milliseconds appended
        // unpadded, so 42 ms ends in "-42".
        return DateTime.Now.ToLongTimeString() + "-" + System.DateTime.Now.Millisecond;
    }
}
