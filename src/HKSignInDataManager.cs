/*
 * Holds sign-in configuration and the player's sign-in progress. HKSigninManager loads the sign
 * table into three indexes: daily rows by month and day, all rows by id, and cumulative rows by
 * month. HKSignInDataManager keeps the current month and day, the days signed, the cumulative
 * rewards claimed and per-day display states, and reads the config to decide whether anything is
 * left to sign or claim. Its progress fields must be filled before HasNoSignIn or GetCurrDayState
 * is called, since neither method checks for null.
 */
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// One day's entry in the sign-in display; state starts at 3 until set otherwise.
/// </summary>
public class HKSignInData
{
    public int day;
    /// <summary>/// 1/可以领取，2/已领取，3/不可领取/// </summary>
    public int state = 3;
    public Table_SignInModel signinModel;
}

public class HKSigninManager : HKSingletonMonoBehaviour<HKSigninManager>
{
    /// <summary>
    /// 月-日-天
    /// </summary>
    public Dictionary<int, Dictionary<int, Table_SignInModel>> Data = new Dictionary<int, Dictionary<int, Table_SignInModel>>();
    /// <summary>
    /// 每条数据
    /// </summary>
    public Dictionary<int, Table_SignInModel> IdData = new Dictionary<int, Table_SignInModel>();
    /// <summary>
    /// 月-累积配置
    /// </summary>
    public Dictionary<int, List<Table_SignInModel>> PhaseData = new Dictionary<int,List<Table_SignInModel>>();

    /// <summary>
    /// Nothing is cleared first. On a second call, the first row seen for each id and day is kept,
    /// and type 2 rows are appended to the month lists again.
    /// </summary>
    public void LoadAllData(System.Action _onLoad)
    {
        if (string.IsNullOrEmpty("DataBaseTables/sign"))
        {
            return;
        }
        HKTableSignInModel table = (HKTableSignInModel)HKResLoad.GetInstance().LoadConfig("sign");
        if (table == null)
            table = UnityEngine.Resources.Load<HKTableSignInModel>("DataBaseTables/sign");
        if (table.Datas.Count > 0)
        {
            Dictionary<int, Table_SignInModel> months;
            foreach (Table_SignInModel data in table.Datas)
            {
                // Reward text is parsed once here and stored on the row.
                data.RewardItemList = GetrewardItemList(data.reward_item);
                if (!IdData.ContainsKey(data.id))
                    IdData.Add(data.id, data);
                if (!Data.ContainsKey(data.month))
                    Data.Add(data.month, new Dictionary<int, Table_SignInModel>());
                months = Data[data.month];
                // A row whose type is neither 1 nor 2 is still indexed by id and still creates its
                // month entry, but it is added to neither per-type index.
                if (data.type == 1)
                {
                    if (!months.ContainsKey(data.day))
                        months.Add(data.day, data);
                }
                else if (data.type == 2)
                {
                    if (!PhaseData.ContainsKey(data.month))
                        PhaseData.Add(data.month, new List<Table_SignInModel>());
                    PhaseData[data.month].Add(data);
                }
            }
        }

        if (_onLoad != null)
            _onLoad();
    }

    private Dictionary<int, int> GetrewardItemList(string reward_item)
    {
        Dictionary<int, int> dic = new Dictionary<int, int>();

        if (!string.IsNullOrEmpty(reward_item))
        {
            // "#" separates entries and "|" separates item id from count. For example,
            // "1001|5#1002|2" gives {1001: 5, 1002: 2}. Pieces with fewer than two parts are
            // skipped, a repeated item id makes Add throw, and int.Parse throws on non-numeric
            // text.
            string[] rewardPieces = reward_item.Split('#');
            string[] ary;
            for (int i = 0; i < rewardPieces.Length; i++)
            {
                ary = rewardPieces[i].Split('|');
                if (ary.Length >= 2)
                {
                    dic.Add(int.Parse(ary[0]), int.Parse(ary[1]));
                }
            }
        }

        return dic;
    }

    /// <summary>
    /// 获取指定月日数据
    /// </summary>
    public Table_SignInModel GetSignInDataByMonthAndDay(int _month,int _day)
    {
        Dictionary<int, Table_SignInModel> days = null;
        Table_SignInModel signInModel = null;
        if (Data.TryGetValue(_month, out days))
        {
            if (days.TryGetValue(_day, out signInModel))
            {
                return signInModel;
            }
        }
        return null;
    }

    /// <summary>
    /// 获取指定ID数据
    /// </summary>
    public Table_SignInModel GetSignInDataById(int _id)
    {
        Table_SignInModel signInModel = null;
        if (IdData.TryGetValue(_id, out signInModel))
        {
            return signInModel;
        }
        return null;
    }

    /// <summary>
    /// 获取指定月数据
    /// </summary>
    public Dictionary<int,Table_SignInModel> GetSignInDataByMonth(int _month)
    {
        Dictionary<int, Table_SignInModel> days = null;
        if (Data.TryGetValue(_month, out days))
        {
            return days;
        }
        return null;
    }

    /// <summary>
    /// 获取指定月的累积日数据
    /// </summary>
    public List<Table_SignInModel> GetPhaseData(int _month)
    {
        List<Table_SignInModel> _list = new List<Table_SignInModel>();
        // TryGetValue overwrites the list created above. An unknown month falls through to a new
        // empty list, so this method never returns null.
        if (PhaseData.TryGetValue(_month, out _list))
        {
            return _list;
        }
        return new List<Table_SignInModel>();
    }
}

public class HKSignInDataManager : HKSingletonMonoBehaviour<HKSignInDataManager>
{
    public bool firstBuild = false;
    public int currDay = 0;
    public int days = 0;
    public List<int> signinDayList;
    public Dictionary<int, HKSignInData> SignInDayDict;

    public List<int> SigninRewardList;
    public int day;
    public int month;

    /// <summary>
    /// 是否要打开每日签到界面
    /// </summary>
    public bool WillShowLayer = false;

    /// <summary>
    /// 是不是第一次打开
    /// </summary>
    public bool virgin = true;

    /// <summary>
    /// 改变了签到的状态
    /// </summary>
    /// <param name="_id">id</param>
    /// <param name="_state">状态 1/未签到(红) 2/已签到(白) 3/未达成(灰) </param>
    public void ChangeSignInState(int _id, int _state)
    {
        if (SignInDayDict == null)
            return;
        Table_SignInModel currModel = HKSingletonMonoBehaviour<HKSigninManager>.GetInstance().GetSignInDataById(_id);
        // Only state 2 (signed) changes anything; other states are ignored.
        if (_state == 2)
        {
            if (currModel.type == 1)//日签
            {
                signinDayList.Add(currModel.day);
                // The indexer throws if the day has no entry in SignInDayDict.
                HKSignInData currData = SignInDayDict[currModel.day];
                currData.state = _state;
            }
            else if (currModel.type == 2)//累计
            {
                // For a cumulative row, its id is recorded as claimed.
                SigninRewardList.Add(_id);
            }
        }
    }

    /// <summary>
    /// 是否存在未签到 1/签到 2/领取
    /// </summary>
    public bool HasNoSignIn()
    {
        HKSignInData temp;
        List<HKSignInData> nowDates = SignInDayDict.Values.ToList();
        for (int i = 0; i < nowDates.Count; i++)
        {
            temp = nowDates[i];
            // Only today's entry counts, and only while its state is 1 (claimable).
            if (temp.state == 1 && temp.day == day)
            {
                return true;
            }
        }
        // The number of signed days is compared with each cumulative row's day threshold. For
        // example, with 7 days signed and thresholds 5 and 10, an unclaimed 5-day reward makes
        // this return true.
        int phaseDay = signinDayList.Count;
        List<Table_SignInModel> data = HKSingletonMonoBehaviour<HKSigninManager>.GetInstance().GetPhaseData(month);
        Table_SignInModel phaseModel;
        for (int i = 0; i < data.Count; i++)
        {
            phaseModel = data[i];
            if (!SigninRewardList.Contains(phaseModel.id)
                && phaseDay >= phaseModel.day)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 本次签到的状态
    /// </summary>
    public bool GetCurrDayState()
    {
        // True once today's day number is in the signed list.
        return signinDayList.Contains(day);
    }
}
