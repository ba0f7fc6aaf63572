/*
 * Handles the player side of the guild boss scene: the damage ranking window, the team info
 * window, and revival through a trigger box attached to team members. One revive is tracked at a
 * time, in deadSpriteId and reviveSpriteId, with 0 meaning none. AddRevieSprite or SetRevieSprite
 * fills them and starts the dead sprite's revive UI. ClearRevieSprite resets both, whether called
 * directly or through RemoveCub_Trigger and PlayerReborn. GetSpritelById turns a role id into the
 * local hero or a guild team member's sprite. The id-based calls stop quietly when it returns
 * null.
 */
using UnityEngine;
using System.Collections.Generic;
using HKWorldBossDefine;

public class HKGuildBossManager : HKSingletonMonoBehaviour<HKGuildBossManager>
{
    /// <summary>
    /// Role id of the dead sprite in the current revive, or 0 when none is in progress.
    /// </summary>
    public int deadSpriteId = 0;
    /// <summary>
    /// Role id of the sprite doing the revive. While it is nonzero, AddRevieSprite refuses to start
    /// another revive.
    /// </summary>
    public int reviveSpriteId = 0;
    public int reviveMyLiftTime = 30;

    public int RebornNeedDamon
    {
        get
        {
            // With guild_boss_relive_num 5 and a team reborn count of 2, the lookup receives 5 - 2
            // + 1 = 4.
            int needMax = HKGameParam.guild_boss_relive_num;
            int has = HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().GetTeamRebornNum(HKSpriteManager.heroId);
            return HKSingletonMonoBehaviour<HKCountDiamondModelManager>.GetInstance().GetGuildBossRelive(needMax - has + 1);
        }
    }
    public void SetSceneRanking(List<HKFightDamInfo> _list)
    {
        // The plot dialog window is only checked. The ranking window must exist, because its data
        // is set even when it is not opened.
        HKPlotDialogWindow plotDialogWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKPlotDialogWindow>(HKUIDefine.WindowType.PlotDialogWindow,false);

        HKUISceneRankingWindow rankingWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKUISceneRankingWindow>(HKUIDefine.WindowType.SceneRankingWindow, true);
        if (rankingWindow == null)
        {
            return;
        }
        //ui没有打开，添加
        if (!rankingWindow.IsOpen)
        {
            //剧情UI没打开，或者已经为空，则打开
            if (plotDialogWindow == null || (plotDialogWindow != null && !plotDialogWindow.IsOpen))
            {
                // Opens only while no plot dialog is showing, yet SetData below still runs, so the
                // window's data stays current.
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.SceneRankingWindow, false);
            }
        }
        rankingWindow.SetData(_list);
    }

    public void OpenTeamHeroInfoWin()
    {
        HKTeamHeroInfoWindow teamInfoWin = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<HKTeamHeroInfoWindow>(HKUIDefine.WindowType.TeamHeroInfoWindow, false);
        // Data is filled only if the window actually ended up open.
        if (teamInfoWin.IsOpen)
        {
            teamInfoWin.SetData();
        }
    }

    public void AddHeroCube_Trigger(HKSpriteL spritel)
    {
        // A one-member team gets no trigger, and neither does a sprite outside the guild team.
        if (HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().guildTeamHeroList.Count == 1)
        {
            return; //该战队只有自己一个人，不添加碰撞复活
        }
        if (!HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().IsInGuildTeam(spritel.Data.id))
        {
            return; //不是队伍中的人
        }
        GameObject go = HKResLoad.GetInstance().Load("HeroCube_Trigger", true, AssetBundleType.Prefab, "HKOther", false) as GameObject;
        // RemoveCub_Trigger finds the box by this exact name, so the two must match.
        go.name = "HeroCube_Trigger";
        go.transform.parent = spritel.HKTransform;
        go.transform.localPosition = new Vector3(0, 0.5f, 0);
        // Makes a flat box four units wide, raised half a unit above the sprite's origin.
        go.transform.localScale = new Vector3(4, 0.1f, 4);
    }
    public void RemoveCub_Trigger(HKSpriteL spritel)
    {
        // Also resets both revive ids through ClearRevieSprite, whichever sprite is passed.
        spritel.ui.HubIcon.ToNormal();
        spritel.ui.HubIcon.RemoveEvent();
        ClearRevieSprite(spritel);

        // If no trigger child exists, nothing more is done.
        Transform child = spritel.HKTransform.FindChild("HeroCube_Trigger");
        if(child !=null)
            GameObject.Destroy(child.gameObject);

    }
    /// <summary>
    /// 添加复活角色
    /// </summary>
    /// <param name="_deadSprite"></param>
    /// <param name="_reviveSprite"></param>
    public void AddRevieSprite(HKSpriteL _deadSprite, HKSpriteL _reviveSprite)
    {
        // Only one revive can be recorded, so a second request while one is running is dropped
        // with a log.
        if (reviveSpriteId != 0)
        {
            HKDebug.Log("已经有人进入碰撞复活中，返回");
            return;
        }
        // Outside the HKScene_WorldBoss01 scene, nothing is sent or recorded.
        if (HKToolsUtil.GetCurrentSceneNameByRuntime() != "HKScene_WorldBoss01")
            return;
        // Sends the request with mode 1 before recording the ids. StopRevieSprite uses mode 2.
        HKRequestManager.getInstance().GuildBossReviveLife(_deadSprite.Data.id, 1);
        reviveSpriteId = _reviveSprite.Data.id;
        deadSpriteId = _deadSprite.Data.id;
        _deadSprite.ui.reviveLife.StartRevive();
    }
    public void StopRevieSprite()
    {
        if (HKToolsUtil.GetCurrentSceneNameByRuntime() != "HKScene_WorldBoss01")
            return;
        // Only the local hero, when it is the recorded reviver, sends the stop request. The ids
        // are not cleared here.
        if (deadSpriteId == 0 || reviveSpriteId != HKSpriteManager.heroId)
            return;
        HKRequestManager.getInstance().GuildBossReviveLife(deadSpriteId, 2);
    }
    /// <summary>
    /// 设置复活角色
    /// </summary>
    /// <param name="_deadSpriteId"></param>
    /// <param name="_reviveSpriteId"></param>
    public void SetRevieSprite(int _deadSpriteId, int _reviveSpriteId)
    {
        // Unlike AddRevieSprite, this sends no request and skips the scene and one-at-a-time
        // checks, replacing any recorded pair.
        HKSpriteL t_deadSprite = GetSpritelById(_deadSpriteId);
        if (t_deadSprite == null)
            return;

        reviveSpriteId = _reviveSpriteId;
        deadSpriteId = _deadSpriteId;
        t_deadSprite.ui.reviveLife.StartRevive();
    }

    /// <summary>
    /// 清除复活角色
    /// </summary>
    /// <param name="_deadSprite"></param>
    public void ClearRevieSprite(HKSpriteL _deadSprite)
    {
        // Both ids reset even if this sprite is not the recorded dead one.
        _deadSprite.ui.reviveLife.gameObject.SetActive(false);
        reviveSpriteId = 0;
        deadSpriteId = 0;
    }
    public void ClearRevieSprite(int _roleId)
    {
        // An id that cannot be resolved returns without touching the recorded ids.
        HKSpriteL t_spritel = GetSpritelById(_roleId);
        if (t_spritel == null)
            return;
        ClearRevieSprite(t_spritel);
    }
    /// <summary>
    /// 复活
    /// </summary>
    /// <param name="_roleID"></param>
    public void PlayerReborn(int _roleID)
    {
        HKSpriteL t_spritel = GetSpritelById(_roleID);
        if (t_spritel == null)
            return;

        // Revives any resolved sprite. The window steps below run only for the local hero.
        t_spritel.SpriteRevive();
        if (t_spritel.Data.id == HKSpriteManager.heroId)
        {
            if (HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.ReviveMyLife))// 如果正打开自己的引导复活窗口，关闭
            {
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.ReviveMyLife, true);
            }
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.RebornWindow, true);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.FightButton, false);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.MainHeroInfo, false);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel, false);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.BianShenControlWindow, false);
            // Banlock is added for three seconds and removed by a delayed call that captures this
            // sprite.
            t_spritel.AddDisableAction(HKSpriteStateDisableActionDefine.Banlock);
            HKToolsUtil.GetInstance().DelayExecute(3.0f, ()=>
            {
                t_spritel.RemoveDisableAction(HKSpriteStateDisableActionDefine.Banlock);
            });
        }
        // Runs for every revived sprite: it removes the trigger and clears the revive ids.
        RemoveCub_Trigger(t_spritel);
    }
    /// <summary>
    /// 根据角色Id 获取sprite
    /// </summary>
    /// <param name="_roleId"></param>
    /// <returns></returns>
    public HKSpriteL GetSpritelById(int _roleId)
    {
        HKSpriteL sprite ;
        // The local hero is matched by comparing the role id's text with Hero.LocalId.
        if (_roleId.ToString() == HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.LocalId)
        {
            sprite = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
        }
        else
        {
            // Other players must pass the guild team check and be found in otherPlayers, which is
            // keyed by the id's string. Each failure logs an error and returns null.
            if (!HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().IsInGuildTeam(_roleId))
            {
                HKDebug.Error("不是队伍中的玩家,ID:" + _roleId);
                return null;
            }
            if (!HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().otherPlayers.ContainsKey(_roleId.ToString()))
            {
                HKDebug.Error("没有找到需要复活的角色,ID:" + _roleId);
                return null;
            }
            sprite = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().otherPlayers[_roleId.ToString()];

        }
        return sprite;
    }
    public void OpenReviveMyLife(int spriteId)
    {
        
    }
}
