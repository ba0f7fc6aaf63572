/*
 * Builds a GradeInfo for each kind of battle result (trial rounds, dungeon, world boss, hunt-kill
 * and rift) and passes it to the HKUIGradeWindow component of the GradeWindow opened through
 * HKUIManager, always as ShowGrade(info, null, null). Every path that opens the window logs an
 * error and stops if OpenWindow returns null. World boss and hunt-kill results wait through a
 * countdown of DelayExecute callbacks before the window opens. Hunt-kill also keeps its info on
 * HKHuntKillManager so it can be shown later if the kill tips window is open. VerifyGradeScene
 * checks a GradeInfo against the running scene, and ClearGradeInfo drops zero-valued rewards.
 */
using System.Collections.Generic;
using UnityEngine;
public class GradeShowManager  {

    public static void ShowShilian(bool changeMaxGroup, int shilianModelId, int shilianMaxGroup, int maxGroupExp, int exp)
    {
        // Empties the whole BanWindows list before the grade window is opened, including entries
        // such as the JoyPanel ban that HKGiftWindow adds.
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().BanWindows.Clear();
        GameObject globalGo=HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.GradeWindow, false);
        if (globalGo==null)
        {
            HKDebug.Error("获取不到统一结算界面","HKDEBUG");
            return;
        }

        int shilianCurrGroup = HKScene_ShiLianZhiDi.GetRound();
        // shilianParam is positional: lowest reward, current round, that round's exp, the stage
        // index and the stage's exp, then the new max group and its exp only when changeMaxGroup
        // is set, so it holds either 5 or 7 entries.
        GradeInfo gradeInfo = new GradeInfo();
        gradeInfo.showGradeType = HKUIDefine.WindowType.ShiLianZhiDiWindow;
        gradeInfo.shilianParam.Add(HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().CurrTable_ShilianModel.lowest_reward);
        gradeInfo.shilianParam.Add(shilianCurrGroup);
        gradeInfo.shilianParam.Add(HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().GetExpForGruop(shilianCurrGroup));
        // Integer division gives the stage index, e.g. round 7 with jieDuanNum 5 gives 1;
        // jieDuanNum must not be 0.
        gradeInfo.shilianParam.Add(shilianCurrGroup/ HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().jieDuanNum);
        gradeInfo.shilianParam.Add(HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().GetExpForJieduan(shilianCurrGroup));

        if (changeMaxGroup)
        {
            gradeInfo.shilianParam.Add(shilianMaxGroup);
            gradeInfo.shilianParam.Add(maxGroupExp);
            // The max-group bonus is folded into the shown EXP reward, e.g. exp 100 and
            // maxGroupExp 50 give 150.
            exp += maxGroupExp;
        }

        gradeInfo.attrList.Add(HKTreaSureDefine.TreaSureType.EXP, exp);
        gradeInfo.passTime = HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().tempPassTime;

        // The result code is always 2 here, the value the other paths use for a win.
        gradeInfo.CombatResults = 2;
        gradeInfo.winText = "战斗结束";
                                
        globalGo.GetComponent<HKUIGradeWindow>().ShowGrade(gradeInfo, null, null);
    }

    /// <summary>
    /// show dungeon grade win
    /// </summary>
    public static void ShowDungeon()
    {
        GameObject globalGo = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.GradeWindow, false);
        if (globalGo==null)
        {
            HKDebug.Error("获取不到统一结算界面","HKDEBUG");
            return;
        }
        GradeInfo gradeInfo = new GradeInfo();
        gradeInfo.showGradeType = HKUIDefine.WindowType.DungeonWindow;

        gradeInfo.passTime = HKGuanQiaPlay.Instance.data.PassTime;
        
        
        // m_battleResult decides both the score shown (5 on a win, 0 otherwise) and the result
        // code (2 on a win, 3 on a loss).
        bool isWin = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_battleResult;
        
        HKDungeonAttackData dungeonAttackData=HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_dungeonAttackData;
        int levelId=dungeonAttackData.m_dungeonLevel;
        Table_DungeonModel dunModel = HKSingletonMonoBehaviour<HKDungeonModelManager>.GetInstance().GetDungeOnModelByLevel(levelId);
        
        int allRoomCount=dunModel.open_room_count;
        int defeatRoomCount=HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().DefeatRoomNum();
        
        
        gradeInfo.commonTypeName1 = "获得积分 ：";
        int sourceIntegral=isWin?5:0;
        gradeInfo.commonValue1=sourceIntegral.ToString();
        
        gradeInfo.commonTypeName2 = "进度 ：";
        // Uses NGUI color tags and shows defeated rooms over the level's open_room_count, e.g. 3 /
        // 8.
        gradeInfo.commonValue2 = string.Format("[c7e8ef]{0}[2fdcd6]  /  [-]{1}", defeatRoomCount, allRoomCount);

        
		int goldReward=HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_attackGetGoldCount;
        gradeInfo.attrList.Add(HKTreaSureDefine.TreaSureType.Gold, goldReward);
        
        gradeInfo.CombatResults=isWin?2:3;
        gradeInfo.winText=isWin?"胜利":"失败";
        gradeInfo.showMaxParticle = true;
        
        globalGo.GetComponent<HKUIGradeWindow>().ShowGrade(gradeInfo, null, null);
        
        
        
    }

    /// <summary>
    /// show  world boss
    /// </summary>
    public static void ShowWorldBoss(GradeInfo gradeInfo)
    {
        //boss 到0血时自动复活界面需要关闭；
        GameObject reliveWinGo = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.ReviveMyLife, false);
        if (reliveWinGo != null && reliveWinGo.activeInHierarchy)
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.ReviveMyLife, true);


        HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().IdleAll();
        //延迟5s
        for (int num = 5;num >= 0 ; num--)
        {
            // A for loop's variable is a single variable shared by every closure, so without this
            // copy all callbacks would see its final value of -1.
            int mynumber = num;
            // Six callbacks are scheduled with delays of 5 - num: delay 0 shows 5, delay 4 shows
            // 1, and at delay 5 num is 0 and the grade window opens with the caller's info.
            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(5 - num, () =>
            {
                if (mynumber > 0)
                {
                    HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("还有[77e8ef]{0}[-]秒进入结算",mynumber), true);
                }
                else
                {
                    ShowGuildBossWorldBoss(gradeInfo);
                }
                
            });
        }
    }

    /// <summary>
    /// Opens the grade window and shows the given info unchanged; its only caller is the last world
    /// boss countdown callback.
    /// </summary>
    private static void ShowGuildBossWorldBoss(GradeInfo gradeInfo)
    {
        GameObject globalGo = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.GradeWindow, false);
        if (globalGo == null)
        {
            HKDebug.Error("获取不到统一结算界面", "HKDEBUG");
            return;
        }
        globalGo.GetComponent<HKUIGradeWindow>().ShowGrade(gradeInfo, null, null);
    }
    /// <summary>
    /// set hunt kill info
    /// </summary>
    /// <param name="honor"></param>
    /// <param name="integral"></param>
    public static void SetHuntKill(int ranking, int killNum, int huntIntegral,int honor,int integral)
    {
        // Hunt-kill info carries survival ranking, kill count and score as the three label/value
        // pairs, and honor and integral as rewards.
        GradeInfo gradeInfo = new GradeInfo();
        gradeInfo.showGradeType = HKUIDefine.WindowType.HuntKillWindow; 
        gradeInfo.CombatResults = 2;
        gradeInfo.winText = "战斗结算";

        gradeInfo.commonTypeName1 = "生存排名 ：";
        gradeInfo.commonValue1 = ranking.ToString();

        gradeInfo.commonTypeName2 = "击杀人数 ：";
        gradeInfo.commonValue2 = killNum.ToString();

        gradeInfo.commonTypeName3 = "积分 ：";
        gradeInfo.commonValue3 = huntIntegral.ToString();

        gradeInfo.attrList.Add(HKTreaSureDefine.TreaSureType.Honor, honor);
        gradeInfo.attrList.Add(HKTreaSureDefine.TreaSureType.Integral, integral);


        // The info is stored on the manager before anything is shown, because ShowHuntKill reads
        // it back from there rather than taking a parameter.
        HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().gradeInfo = gradeInfo;
        if (!HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().isShowHuntKillTipsWin)
        {
            ShowHuntKill();
        }
        //玩家正在查看死亡信息
        else
        {
            // While the kill tips window is open nothing is shown: 2 is left in
            // closeKillTipsWinExecuteType and the stored info waits for a later ShowHuntKill call.
            HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().closeKillTipsWinExecuteType = 2;
        }
    }




    public static void ShowHuntKill()
    {
        // Resets closeKillTipsWinExecuteType to 0 on every call, including when no info is stored
        // and it returns early.
        HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().closeKillTipsWinExecuteType = 0;
        if (HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().gradeInfo == null)
        {
            return;
        }
        for (int mynumber = 3; mynumber >= 0; mynumber--)
        {
            int number = mynumber;
            // Four callbacks with delays 0 to 3 count down 3, 2 and 1, then open the window.
            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(3 - mynumber, () =>
            {
                if (number > 0)
                {
                    HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("还有[77e8ef]{0}[-]秒进入结算", number), true);
                }
                else
                {
                    //关闭猎杀传送选择界面
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.HuntKillRoomWindow, true);


                    GameObject globalGo = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.GradeWindow, false);
                    if (globalGo == null)
                    {
                        HKDebug.Error("获取不到统一结算界面", "HKDEBUG");
                        return;
                    }
                    // The manager's gradeInfo is read when the last callback runs, not when the
                    // countdown starts, so info replaced during the countdown is what gets shown.
                    globalGo.GetComponent<HKUIGradeWindow>().ShowGrade(HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().gradeInfo, null, null);
                }
            });
        }
    }

    /// <summary>
    /// 时空裂隙
    /// </summary>
    /// <param name="_type"></param>
    public static void ShowRift(int _type)
    {
        // isDekaroning is cleared on every path, before the type is checked.
        HKSingletonMonoBehaviour<HKRiftNetData>.GetInstance().isDekaroning = false;
        if (_type == 0)
        {
            // Type 0 opens no grade window and only broadcasts AfterGradeWindowClose.
            HKEventSystem.getInstance().broadcastEvent((int)HKEventSystem.HKEventID.AfterGradeWindowClose, null);
            return;
        }
        else
        {
            GameObject globalGo = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.GradeWindow, false);
            if (globalGo == null)
            {
                HKDebug.Error("获取不到统一结算界面", "HKDEBUG");
                return;
            }

            string strResult = string.Empty;
            int CombatResults = 0;
            // Types 1 and 2 are defence win and loss, 3 and 4 challenge win and loss; wins get
            // result code 2 and losses 3, and a challenge win also calls ChangeMyPower(true).
            switch (_type)
            {
                case 1:
                    strResult = "防守成功";
                    CombatResults = 2;
                    break;
                case 2:
                    strResult = "防守失败";
                    CombatResults = 3;
                    break;
                case 3:
                    strResult = "挑战成功\n获得裂隙占有权，成为防守方";
                    CombatResults = 2;
                    HKSingletonMonoBehaviour<HKRiftNetData>.GetInstance().ChangeMyPower(true);
                    break;
                case 4:
                    strResult = "挑战失败";
                    CombatResults = 3;
                    break;
                default:
                    HKDebug.Error("时空裂隙结算界面类型错误", "HKDEBUG");
                    break;
            }

            GradeInfo gradeInfo = new GradeInfo();
            gradeInfo.showGradeType = HKUIDefine.WindowType.RiftWindow;
            // The rift outcome text goes in RiftDesc, while winText keeps its default.
            gradeInfo.RiftDesc = strResult;
            gradeInfo.CombatResults = CombatResults;
            gradeInfo.showMaxParticle = true;

            globalGo.GetComponent<HKUIGradeWindow>().ShowGrade(gradeInfo, null, null);
        }
    }

    /// <summary>
    /// 界面 场景 是否一致
    /// </summary>
    /// <param name="gradeInfo"></param>
    /// <returns></returns>
    public static bool VerifyGradeScene(GradeInfo gradeInfo)
    {
        // Returns true only when the current scene fits the info's showGradeType; a null info and
        // any type not listed give false. Most types compare the runtime scene name, while
        // WorldMap and HuntKillWindow ask helper checks instead.
        if (gradeInfo == null)
            return false;
        string sceneName=HKToolsUtil.GetCurrentSceneNameByRuntime();
        switch (gradeInfo.showGradeType)
        {
            case HKUIDefine.WindowType.ShiLianZhiDiWindow:
                {
                    return sceneName == "HKScene_ShiLianZhiDi";
                }
            case HKUIDefine.WindowType.DungeonWindow:
                {
                    return sceneName == "HKScene_Dungeon";
                }
            case HKUIDefine.WindowType.LadderWindow:
                {
                    return sceneName == "HKScene_PveTianTi";
                }
            case HKUIDefine.WindowType.QueRomitWindow:
                {
                    return sceneName == "HKScene_QueRomit";
                }
            case HKUIDefine.WindowType.GuildTeamWindow:
                {
                    return sceneName == "HKScene_WorldBoss01";

                }
            case HKUIDefine.WindowType.JingJiChangWindow:
                {
                    return sceneName == "HKScene_1V1Test";

                }
            case HKUIDefine.WindowType.RiftWindow:
                {
                    return sceneName == "HKScene_ShiKongLieXi";
                }
            case HKUIDefine.WindowType.WorldMap:
                {
                    return HKApplicationEvent.IsInSignleInstance();
                }
            case HKUIDefine.WindowType.HuntKillWindow:
                {
                    return CommonTools.IsInHuntKill();

                }
            default:
                {
                    return false;
                }
        }
    }

    /// <summary>
    /// Clears the grade info.
    /// </summary>
    public static void ClearGradeInfo(GradeInfo _gradeInfo)
    {
        if (_gradeInfo != null && _gradeInfo.attrList.Count > 0)
        {
            // Zero-valued keys are collected first and removed after the loop, because removing
            // from a Dictionary while enumerating it throws. E.g. {Gold: 0, Honor: 20} becomes
            // {Honor: 20}; negative values stay.
            List<HKTreaSureDefine.TreaSureType> removeList = new List<HKTreaSureDefine.TreaSureType>();
            foreach (KeyValuePair<HKTreaSureDefine.TreaSureType, int> pair in _gradeInfo.attrList)
            {
                if (pair.Value == 0)
                {
                    removeList.Add(pair.Key);
                }
            }

            if (removeList.Count >= 0)
            {
                for (int i = 0; i < removeList.Count; i++)
                {
                    HKTreaSureDefine.TreaSureType key = removeList[i];
                    if (_gradeInfo.attrList.ContainsKey(key))
                    {
                        _gradeInfo.attrList.Remove(key);
                    }
                }
            }
        }
    }
}
