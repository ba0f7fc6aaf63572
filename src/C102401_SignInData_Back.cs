/*
 * Loads the current month's sign-in calendar from the server and rebuilds the client-side sign-in
 * state. It combines the server's month, day count and current day with that month's table rows
 * from HKSigninManager. Days are marked by their position relative to the current day, and days
 * listed as already signed in then override that mark. The results and the list of reward ids are
 * stored on HKSignInDataManager, then the main city tip is rechecked and an open sign-in window is
 * redrawn.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class C102401_SignInData_Back
{
    public C102401_SignInData_Back()
    { }
    /// <summary>
    /// 签到数据
    /// </summary>
    public static void parseData()
    {
        HKDebug.Log("获取签到数据返回.");
        int currMonth = HKNetCore.HKNetWorkMessageBack.ReadByte();
        int days = HKNetCore.HKNetWorkMessageBack.ReadByte();
        // currDay comes from the local clock, not the message, while month comes from the server.
        HKSingletonMonoBehaviour<HKSignInDataManager>.GetInstance().currDay = DateTime.Now.Day;
        HKSingletonMonoBehaviour<HKSignInDataManager>.GetInstance().month = currMonth;
        Dictionary<int, Table_SignInModel> dataModelDict = HKSingletonMonoBehaviour<HKSigninManager>.GetInstance().GetSignInDataByMonth(currMonth);

        // When the month has no table rows, the method logs and returns before reading the rest of
        // the message. In that case days, day and the sign-in lists keep their earlier values,
        // though currDay and month are already updated.
        if (dataModelDict == null)
        {
            HKDebug.Error("当前月份" + currMonth + "出错");
            return;
        }

        HKSingletonMonoBehaviour<HKSignInDataManager>.GetInstance().days = days;

        int day = HKNetCore.HKNetWorkMessageBack.ReadByte();
        HKSingletonMonoBehaviour<HKSignInDataManager>.GetInstance().day = day;

        Dictionary<int, HKSignInData> signInDict = new Dictionary<int, HKSignInData>();
        
        HKSignInData signInData;
        Table_SignInModel signInModel;
        //第一次下发数据，也算是刷新数据操作，初始化当月的签到数据
        for (int i = 1; i <= days; i++)
        {
            signInModel = null;
            // Days run from 1 up to days, and a day with no row in the month table gets no entry
            // at all.
            if (dataModelDict.TryGetValue(i, out signInModel))
            {
                signInData = new HKSignInData();
                signInData.day = i;
                signInData.signinModel = signInModel;
                // For example, with day 5 and days 30, days 1 to 5 start as HasComplete and days 6
                // to 30 as NoComplete, before signed-in days are overwritten below.
                if (i < day)
                {
                    signInData.state = (int)HKDataDefine.HKSignInState.HasComplete;
                }
                else if (i == day)
                {
                    signInData.state = (int)HKDataDefine.HKSignInState.HasComplete;
                }
                else
                {
                    signInData.state = (int)HKDataDefine.HKSignInState.NoComplete;
                }
                signInDict.Add(i, signInData);
            }
        }

        //更新已经签到了的信息
        int hasSigninNum = HKNetCore.HKNetWorkMessageBack.ReadByte();
        List<int> hasSigninDayIdList = new List<int>();//已经签到了的天数
        for (int i = 0; i < hasSigninNum; i++)
        {
            int signinId = HKNetCore.HKNetWorkMessageBack.ReadShort();
            Table_SignInModel signedInModel = HKSingletonMonoBehaviour<HKSigninManager>.GetInstance().GetSignInDataById(signinId);
            hasSigninDayIdList.Add(signedInModel.day);
            // Each signed-in id is mapped to its table row and its day is added to the list either
            // way. The state changes only when that day has an entry in this month's dictionary.
            if (signInDict.ContainsKey(signedInModel.day))
            {
                signInDict[signedInModel.day].state = (int)HKDataDefine.HKSignInState.HasSinIn;
            }
        }
        HKSingletonMonoBehaviour<HKSignInDataManager>.GetInstance().signinDayList=hasSigninDayIdList;

        HKSingletonMonoBehaviour<HKSignInDataManager>.GetInstance().SignInDayDict = signInDict;

        int signinRewardNum = HKNetCore.HKNetWorkMessageBack.ReadByte();
        List<int> rewardIdList = new List<int>();
        for (int i = 0; i < signinRewardNum; i++)
        {
            // Reward ids are read as shorts and kept in arrival order.
            rewardIdList.Add(HKNetCore.HKNetWorkMessageBack.ReadShort());
        }
        HKSingletonMonoBehaviour<HKSignInDataManager>.GetInstance().SigninRewardList=rewardIdList;

        //通知主界面选择提示
        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().CheckSigninTip();

        GameObject go = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.SignInWindow, false);
        // The window is redrawn only when it exists and is active; the tip check above runs
        // regardless.
        if (go != null && go.activeInHierarchy)
        {
            HKSignInWindow win = go.GetComponent<HKSignInWindow>();
            if (win != null)
            {
                win.SetData();
            }
        }
    }
}
