/*
 * Holds the client-side state of a rift run and routes server notifications about it into the
 * matching windows, scene sprites and crystals. The entry methods call Reset with the rift's
 * difficulty before any check, then send a request through HKRequestManager. Server replies come
 * back through the Set and Back methods, which write into a window only when it is already open
 * and, for sub-panels, active, and otherwise drop the data. OpenStartFightTips drives the fight
 * start: it sets isDefense through ChangeMyPower, which recolors the crystals, marks opposing
 * players as enemies and shows the fight tips. Inside a rift, monster move orders are buffered per
 * sprite in dicMove and replayed by id, with speed corrected for drift from the server position.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Singleton, so every caller shares these fields; Reset must run at the start of each rift entry
/// or values from the previous run remain.
/// </summary>
public class HKRiftNetData : HKSingletonMonoBehaviour<HKRiftNetData> {
    
    /// <summary>
    /// 场景难度,和裂隙ID相同
    /// </summary>
    public int sceneDifficulty;

    /// <summary>
    /// 当前正在进入的场景数
    /// 0没有; 1只有队长; 2有小队队友
    /// </summary>
    public int MeanwhileIntoSceneNum;

    /// <summary>
    /// 自己当前复活的已使用次数
    /// </summary>
    public int RebornNum;

    /// <summary>
    /// 上一次自动战斗找到的移动目标点
    /// 用于判定是不是有移动先推到服务器
    /// </summary>
    public Vector3 lastAutoFightMovePostion;
    
    /// <summary>
    /// True while the hero is on the defending side; it decides whether crystals show as Friendly or
    /// Neutrality.
    /// </summary>
    public bool isDefense = true;

    /// <summary>
    /// Set true when OpenStartFightTips starts a fight and cleared by Reset.
    /// </summary>
    public bool isDekaroning = false;

    //加载时间数据
    private static vp_Timer.Callback loadTimeCallback;

    public int testIndex = 1;

    /// <summary>
    /// Latest pending move order per source sprite id, filled only inside a rift by
    /// AddSpriteMoveTarget. A newer order for the same sprite replaces the older one, and entries
    /// stay after they are replayed, so SpriteMoveTarget(id) re-runs the last order.
    /// </summary>
    private Dictionary<int, SpriteMoveTargetInfo> dicMove = new Dictionary<int, SpriteMoveTargetInfo>();

    #region 基础数据
    /// <summary>
    /// Both entry methods call this before any validation, so the new difficulty is stored even
    /// when the request is then refused. dicMove is not cleared here.
    /// </summary>
    public void Reset(int _sceneDifficulty) {
        sceneDifficulty = _sceneDifficulty;
        MeanwhileIntoSceneNum = 0;
        RebornNum = 0;
        lastAutoFightMovePostion = Vector3.zero;
        isDefense = true;
        isDekaroning = false;
    }
    #endregion


    /// <summary>
    /// 获取裂隙强化buff列表，按buff组合并金币和钻石加成
    /// </summary>
    /// <returns></returns>
    public List<RiftStrengMagicItemModel> GetStrengMagicList() {
        // Rows are merged only while consecutive rows share buff_group: groups 5,5,7 build two
        // models, but 5,7,5 builds three. Name and icon come from the first row's buff at level 1.
        List<RiftStrengMagicItemModel> list = new List<RiftStrengMagicItemModel>();
        RiftStrengMagicItemModel model = null;
        List<Table_SpaceCracksBuffModel> buffList =
            HKSingletonMonoBehaviour<HKSpaceCracksBuffModelManager>.GetInstance().GetSpaceCracksBuffModelAll();
        Table_SpaceCracksBuffModel buffModel;
        HKBuffData buffData;
        int lastBuffGroup = -1;
        int intNum = 0;
        for (int i = 0; i < buffList.Count; i++) {
            buffModel = buffList[i];
            buffData = HKSingletonMonoBehaviour<HKBuffDataManager>.GetInstance().GetBuffDataById(buffModel.buff_id, 1);
            // lastBuffGroup is -1 only before the first row, so the first row always opens a
            // model.
            if (lastBuffGroup == -1 || lastBuffGroup != buffModel.buff_group) {
                model = new RiftStrengMagicItemModel();
                model.groupId = buffModel.buff_group;
                model.name = buffData.name_i18n;
                model.desc = buffModel.buff_describe_i18n;
                model.icon = buffData.buff_icon;
                list.Add(model);
            }
            // Only the first gold row (currency_type 0) of a group is used, because descGoldAdd is
            // no longer empty once set; later gold rows in the same group are ignored. A parmams
            // value that does not parse leaves intNum at 0, and that 0 is formatted into the text.
            if (model != null && model.descGoldAdd.Length == 0 && buffModel.currency_type == 0) {
                model.goldBuffId = buffModel.buff_id;

                int.TryParse(buffData.parmams, out intNum);
                model.descGoldAdd = string.Format(buffModel.buff_des_i18n, intNum);
                model.goldAddNum = buffModel.currency_num;
            }
            // Same first-row-wins rule for the diamond row (currency_type 1).
            if (model != null && model.descDiamondAdd.Length == 0 && buffModel.currency_type == 1) {
                model.diamondBuffId = buffModel.buff_id;

                int.TryParse(buffData.parmams, out intNum);
                model.descDiamondAdd = string.Format(buffModel.buff_des_i18n, intNum);
                model.diamondAddNum = buffModel.currency_num;
            }
            lastBuffGroup = buffModel.buff_group;
        }

        return list;
    }

    /// <summary>
    /// 获取复活需要的钻石数
    /// </summary>
    /// <returns></returns>
    public int GetRebornNeedDiamond() {
        // Price of the next revive: after 2 uses the lookup key is 3. RebornNum is taken from the
        // server in PlayerReborn.
        return HKSingletonMonoBehaviour<HKCountDiamondModelManager>.GetInstance().GetDiamondById(HKBuySpConfirmUI.styleTypeDefine.Rift, RebornNum + 1);
    }

    /// <summary>
    /// 场景内是否没有怪物了
    /// </summary>
    /// <returns></returns>
    public bool IsNoMonsterInScene() {
        // Only living world monsters block the result; an empty table, or one holding only
        // non-world or dead monsters, returns true.
        foreach (KeyValuePair<string, HKSpriteMonsterL> monster in HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().monsters) {
            if (monster.Value.isWorldMonster && !monster.Value.IsDead()) {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 当第一个队长进入时空裂隙时,延时打开小队列表窗口
    /// </summary>
    public void OpenTeamListWin() {
        // Does nothing unless the rift window is already open; if it is, index 1 of its toggle
        // list is selected.
        if (!HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.RiftWindow)) {
            return;
        }
        HKUIRiftWindow riftUI = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.RiftWindow).GetComponent<HKUIRiftWindow>();
        riftUI.toggleList.SetSelected(1);
    }

    /// <summary>
    /// 打开挑战防守提示窗口
    /// </summary>
    public void OpenStartFightTips(List<PlayerItemModel> _defensePlayers, List<PlayerItemModel> _dekaronPlayers, bool _isDefense) {
        // Ignored outside a rift scene.
        if (!CommonTools.IsInRift()) {
            return;
        }
        // Marks the fight as started; ChangeMyPower then sets crystals to Friendly for defenders
        // or Neutrality for challengers.
        isDekaroning = true;
        // 防守方挑战方,团灭判定
        ChangeMyPower(_isDefense);

        // 挑战时，挂机失效
        if (HKCommondSetting.IsHeroAutoInstance) {
            // Clears the hero's AI so auto play stops for the fight.
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.ClearAi();
        }

        // 改变角色OCC头像 名字颜色
        PlayerItemModel tmpItemModel;
        HKSpriteL spriteL = null;
        // Only the opposing side is marked: a defender marks the challenger list and a challenger
        // marks the defender list, so own teammates keep their state. Ids with no sprite in the
        // scene are skipped after GetSpriteL logs an error.
        List<PlayerItemModel> list = _isDefense ? _dekaronPlayers : _defensePlayers;
        for (int i = 0; i < list.Count; i++) {
            tmpItemModel = list[i];
            spriteL = GetSpriteL(tmpItemModel.id);
            if (null != spriteL) {
                // The player layer, the Enemy power and a name color refresh together make the
                // sprite show as hostile.
                spriteL.gameObject.layer = LayerMask.NameToLayer("HKPlayerLayer");
                spriteL.power = HKSpriteDefine.HKSpritePower.Enemy;
                spriteL.ui.ChangeNameColor();
            }
        }

        // The scene window is opened if needed so that GetWindow below finds it; unlike the list
        // handlers, this path does not drop the data.
        if (!HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.RiftSceneWin)) {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.RiftSceneWin);
        }
        HKUIRiftSceneWin riftUI = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.RiftSceneWin).GetComponent<HKUIRiftSceneWin>();
        riftUI.startFightTips.SetData(_defensePlayers, _dekaronPlayers);
        riftUI.ShowFightTime(true);
    }

    /// <summary>
    /// 开始自动战斗AI
    /// </summary>
    public void StartAutoAi() {
        if (HKCommondSetting.IsHeroAutoInstance) {
            HKCommondSetting.IsHeroAutoInstance = true;
        }
    }

    /// <summary>
    /// 关闭战斗时间提示
    /// </summary>
    public void CloseFightTime() {
        // Ignored outside a rift; the scene window is opened if needed so it exists when the timer
        // is hidden.
        if (!CommonTools.IsInRift()) {
            return;
        }
        if (!HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.RiftSceneWin)) {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.RiftSceneWin);
        }
        HKUIRiftSceneWin riftUI = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.RiftSceneWin).GetComponent<HKUIRiftSceneWin>();
        riftUI.ShowFightTime(false);
    }

    /// <summary>
    /// 申请防守，如果你已拥有队伍，则不能加入其它队伍，会提示
    /// </summary>
    public void RiftEnterForDefense(RiftListItemModel _model) {
        Reset(_model.difficulty);

        // Only status 1 lets a request through; any other status shows the challenge-state
        // message.
        if (_model.status != 1) {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("裂隙处于挑战状态，无法申请防守", false);
            return;
        }

        // 如果已经拥有了队伍
        if (HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().IsHaveTeam()) {
            // 看是不是队长
            if (!HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().IsTeamManager(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.id)) {
                // A team member who is not the captain may not apply on the team's behalf.
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("只有队长才能申请防守", false);
                return;
            }
            // 当前裂隙是否已经有队伍
            if (_model.defenseNum > 0) {
                // A captain may only take a defense with no defenders yet; any existing defenders
                // block the request.
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("你已拥有队伍，无法加入防守队伍", false);
                return;
            }
            // 代表是队长，且没有和已经建立的队伍冲突
            // 发送队长版进入
            HKRequestManager.getInstance().RiftEnterForDefense(_model.id);
        }
        else {
            // 用来创建自己的队伍并加入队伍
            if (_model.defenseNum == 0) {
                // Without a team, a defense count of 0 is requested directly and creates the
                // player's own team.
                HKRequestManager.getInstance().RiftEnterForDefense(_model.id);
            }
            else {
                // 3 is treated as full; any other positive count sends an application that waits
                // for the defending captain's answer.
                if (_model.defenseNum == 3) {
                    // 没有空余队伍，发消息
                    HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("没有空余防守位置", false);
                    return;
                }

                // 没有队长但处于队伍状态
                if (_model.defenseNum > 0) {
                    // 发申请给服务器 如果有空位置，服务器游戏UI提示
                    RiftApplyDefense(_model.id);
                    // 客户端UI 已发送消息 等待队长回复
                    HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("已发送防守申请，请等待队长同意", false);
                }
            }
        }
    }

    /// <summary>
    /// 防守申请
    /// </summary>
    /// <param name="_riftId"></param>
    public void RiftApplyDefense(int _riftId) {
        // Forwards only the rift id to the server; RiftEnterForDefense also reaches this method.
        HKRequestManager.getInstance().RiftApplyDefense(_riftId);
    }

    /// <summary>
    /// 服务器回复，玩家申请队伍结束
    /// </summary>
    /// <param name="_riftId"></param>
    /// <param name="_typeId"></param>
    public void RiftHandleApplyDefense(int _riftId, int _typeId) {
        // Passes the captain's decision for the rift to the server as given.
        HKRequestManager.getInstance().RiftHandleApplyDefense(_riftId, _typeId);
    }

    /// <summary>
    /// 进入挑战
    /// </summary>
    /// <param name="_model"></param>
    public void RiftEnterForDekaron(RiftListItemModel _model) {
        Reset(_model.difficulty);

        // number 0 stops a challenge, and the message tells the player to apply for defense
        // instead.
        if (_model.number == 0) {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("当前裂隙没有防守方，只能申请防守", false);
            return;
        }

        // Same status rule as for defense: only status 1 proceeds.
        if (_model.status != 1) {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("裂隙处于挑战状态，无法申请防守", false);
            return;
        }

        // 如果已经拥有了队伍
        if (HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().IsHaveTeam()) {
            // 看是不是队长
            if (!HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().IsTeamManager(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.id)) {
                // In a team, only the captain may start a challenge; a player without a team sends
                // the same request directly.
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("只有队长才能发起挑战", false);
                return;
            }
            HKRequestManager.getInstance().RiftEnterForDekaron(_model.id);
        }
        else {
            // 用来创建自己的队伍并加入队伍
            HKRequestManager.getInstance().RiftEnterForDekaron(_model.id);
        }
    }

    /// <summary>
    /// 通知时空裂隙列表，设置数据
    /// </summary>
    public void SetRiftListData(List<RiftListItemModel> _list) {
        // List data is dropped unless the rift window is open and its list panel is active in the
        // hierarchy.
        if (!HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.RiftWindow)) {
            return;
        }
        HKUIRiftWindow riftUI = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.RiftWindow).GetComponent<HKUIRiftWindow>(); 
        if (!riftUI.riftlistWin.gameObject.activeInHierarchy) {
            return;
        }
        riftUI.riftlistWin.SetData(_list);
    }

    /// <summary>
    /// 查看裂隙防守和挑战的队伍人员
    /// </summary>
    /// <param name="_riftId"></param>
    /// <param name="_defensePlayers"></param>
    /// <param name="_dekaronPlayers"></param>
    public void SetRiftDetailsTipsPlays(int _riftId, List<PlayerItemModel> _defensePlayers, List<PlayerItemModel> _dekaronPlayers) {
        // Dropped unless the rift window is open and its details panel is active.
        if (!HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.RiftWindow)) {
            return;
        }
        HKUIRiftWindow riftUI = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.RiftWindow).GetComponent<HKUIRiftWindow>(); 
        if (!riftUI.riftlistWin.riftDetailsTips.gameObject.activeInHierarchy) {
            return;
        }
        riftUI.riftlistWin.riftDetailsTips.SetPlayers(_riftId, _defensePlayers, _dekaronPlayers);
    }

    /// <summary>
    /// 申请防守审批列表服务器已推
    /// </summary>
    public void RiftApplyDenseNoticeBack() {
        // Only sets IsShowTips on the team-apply button; nothing changes outside a rift or when
        // the scene window is closed.
        if (!CommonTools.IsInRift()) {
            return;
        }
        // 队员就会收到，队长入队成功 才会发申请
        if (!HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.RiftSceneWin)) {
            return;
        }
        HKUIRiftSceneWin riftSceneUI = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.RiftSceneWin).GetComponent<HKUIRiftSceneWin>(); 
        riftSceneUI.btnTeamApply.GetComponent<HKUIButton>().IsShowTips = true;
    }

    /// <summary>
    /// 队伍申请列表(队长和服务器获取后，推消息给队长)
    /// </summary>
    /// <param name="_list"></param>
    public void RiftTeamApplyListBack(List<RiftTeamApplyItemModel> _list) {
        // Requires the rift scene, an open scene window and an active apply panel; otherwise the
        // list is dropped.
        if (!CommonTools.IsInRift()) {
            return;
        }

        if (!HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.RiftSceneWin)) {
            return;
        }
        HKUIRiftSceneWin riftSceneUI = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.RiftSceneWin).GetComponent<HKUIRiftSceneWin>();
        if(!riftSceneUI.teamApplyTips.gameObject.activeInHierarchy) {
            return;
        }
        riftSceneUI.teamApplyTips.SetData(_list);
    }

    /// <summary>
    /// 队长处理申请后返回
    /// </summary>
    /// <param name="_id"></param>
    public void RiftHandleApplyDefenseBack(int _id) {
        // Same gates as RiftTeamApplyListBack; the apply panel then updates its list for the
        // handled _id.
        if (!CommonTools.IsInRift()) {
            return;
        }
        if (!HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.RiftSceneWin)) {
            return;
        }
        HKUIRiftSceneWin riftSceneUI = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.RiftSceneWin).GetComponent<HKUIRiftSceneWin>();
        if (!riftSceneUI.teamApplyTips.gameObject.activeInHierarchy) {
            return;
        }
        riftSceneUI.teamApplyTips.SetListForManage(_id);
    }

    /// <summary>
    /// 时空裂隙，别人会推一个<uid, 状态>通知客户端 队员状态变化
    /// </summary>
    /// <param name="_dic"></param>
    public void ChangeLordLoadingState(Dictionary<int, bool> _dic, int _lastTime) {
        // _dic maps player ids to a state flag; both it and the remaining time are dropped when
        // the Lord window is closed.
        if (!HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.Lord)) {
            return;
        }
        HKLordWindow lordWin = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.Lord).GetComponent<HKLordWindow>();
        lordWin.ChangeTeamHeroState(_dic);
        lordWin.SetLastTime(_lastTime);
    }
    
    /// <summary>
    /// 裂隙场景loading所有角色进入开始倒计时
    /// </summary>
    public void LordLoadingDoneAll() {
        // vp_Timer.In delays the closing of the process UI root and the hero placement by 3
        // seconds.
        vp_Timer.In(3, () => {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseRoot(HKUIDefine.RootType.ProcessUI);
            HKScene_Rift.SetHeroPosition();
        });
    }

    /// <summary>
    /// 场景内进度条设置
    /// 时空裂隙，别人会推一个剩余时间通知客户端
    /// </summary>
    public void SetSceneTime(int _sceneLastTime) {
        // If the hero info window is closed, the time is only logged as an error and not shown.
        if (!HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.MainHeroInfo)) {
            Debug.LogError("heroinfowin还没打开");
        }
        else {
            HKHeroInfoWindow heroInfoWin = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MainHeroInfo).GetComponent<HKHeroInfoWindow>();
            string difficulty = string.Empty;
            // sceneDifficulty doubles as the rift table id; if no row is found, the difficulty
            // suffix stays empty and only the time is shown.
            Table_SpaceCracksModel table_SpaceCracksModel = HKSingletonMonoBehaviour<HKSpaceCracksModelManager>.GetInstance().GetSpaceCracksModelById(sceneDifficulty);
            if (table_SpaceCracksModel != null) {
                difficulty = string.Format("  [7eadb8]难度 :{0}", table_SpaceCracksModel.difficulty_name_i18n);
            }
            heroInfoWin.SetLastTime("HKScene_ShiKongLieXi", difficulty, _sceneLastTime);
        }
    }

    /// <summary>
    /// 时间用完
    /// </summary>
    public void LordSceneTimeOut() {
        // 时间到了就不让其他队员进来了
        MeanwhileIntoSceneNum = 1;
        // Setting MeanwhileIntoSceneNum to 1 makes IsShowTeamHeroListForLord return false. The
        // HKScene_Rift flag is set before the window check, so it holds even when the Lord window
        // is closed.
        HKScene_Rift.isLordSceneTimeOut = true;
        if (!HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.Lord)) {
            return;
        }
        HKLordWindow lordWin = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.Lord).GetComponent<HKLordWindow>();
        lordWin.teamHeroListObj.SetActive(false);
    }

    /// <summary>
    /// 复活底层通用接口
    /// </summary>
    /// <param name="_roleId"></param>
    /// <param name="_rebornNum"></param>
    public void PlayerReborn(int _roleId, int _rebornNum) {
        // Works for the hero and other players alike; an unknown id stops here after GetSpriteL
        // logs.
        HKSpriteL sprite = GetSpriteL(_roleId);
        if (sprite == null) {
            return;
        }
        else {
            sprite.SpriteRevive();

            // Only the own hero stores the server's use count, closes the revive window and
            // reopens the combat HUD; other players are only revived.
            if (sprite.Data.id == HKSpriteManager.heroId)
            {
                RebornNum = _rebornNum;
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.RebornWindow);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.FightButton);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.MainHeroInfo);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.BianShenControlWindow);

                HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.moveControl.stopMoveForSkill();
                
            }
        }
    }

    /// <summary>
    /// 获取场景内角色
    /// </summary>
    /// <param name="_roleId"></param>
    /// <returns></returns>
    public HKSpriteL GetSpriteL(int _roleId) {
        HKSpriteL sprite;
        // The hero is matched by comparing the id as a string with Hero.LocalId, and other players
        // are looked up in otherPlayers by the same string key. The logged error mentions revival,
        // but any caller that passes an unknown id gets both the log and a null result.
        if (_roleId.ToString() == HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.LocalId) {
            sprite = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
        }
        else {
            if (!HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().otherPlayers.ContainsKey(_roleId.ToString())) {
                HKDebug.Error((object)("没有找到需要复活的角色,ID:" + _roleId), "HKDEBUG");
                return null;
            }
            sprite = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().otherPlayers[_roleId.ToString()];
        }
        return sprite;
    }

    /// <summary>
    /// 自动战斗发送消息
    /// </summary>
    /// <param name="_postion"></param>
    public void SendAutoFightPosToServer(Vector3 _postion) {
        // Unity's Vector3 == compares with a small tolerance, so a target that moved less than
        // about 1e-5 is not sent again.
        if (lastAutoFightMovePostion == _postion) {
            return;
        }
        lastAutoFightMovePostion = _postion;
        // Sends the new target together with the hero's current Y rotation.
        HKRequestManager.getInstance().reqPointInfo((byte)3, _postion, HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform.localEulerAngles.y, false, Vector3.zero);
    }

    /// <summary>
    /// 改变 自己 防守/挑战 状态
    /// </summary>
    public void ChangeMyPower(bool _isDefense) {
        // isDefense must be stored before UpdateCrystalPower runs, because that method reads it.
        isDefense = _isDefense;
        UpdateCrystalPower();
    }

    /// <summary>
    /// 更新当前场景中水晶 防守/挑战 状态
    /// </summary>
    public void UpdateCrystalPower() {

        // Defenders see crystals as Friendly; challengers see them as Neutrality.
        HKSpriteDefine.HKSpritePower power = isDefense ? HKSpriteDefine.HKSpritePower.Friendly : HKSpriteDefine.HKSpritePower.Neutrality;
        // Null or dead crystals keep their previous power and name color.
        foreach (KeyValuePair<int, HKSpriteMonsterL> item in HKScene_Rift.crystalDic) {
            if (null != item.Value && !item.Value.IsDead()) {
                item.Value.power = power;
                item.Value.ui.ChangeNameColor();
            }
        }
    }

    /// <summary>
    /// 场景中加入水晶
    /// </summary>
    /// <param name="_list"></param>
    public void AddCrystalList(List<RiftAddCrystalModel> _list) {
        if (!CommonTools.IsInRift()) {
            return;
        }
        // Living crystals are killed before the table is cleared, so a repeated server push does
        // not leave the old ones in the scene. Power is applied again at the end because the new
        // crystals need the current side.
        foreach (KeyValuePair<int, HKSpriteMonsterL> item in HKScene_Rift.crystalDic) {
            if (null != item.Value && !item.Value.IsDead()) {
                item.Value.Dead(); // 服务器通信，有可能重复
            }
        }
        HKScene_Rift.crystalDic.Clear();
        for (int i = 0; i < _list.Count; i++) {
            AddCrystal(_list[i]);
        }
        UpdateCrystalPower();
    }

    /// <summary>
    /// 场景中加入水晶
    /// </summary>
    /// <param name="_model"></param>
    public void AddCrystal(RiftAddCrystalModel _model, bool _isReborn = false) {
        // On revive, an existing entry with the same id is killed and removed first, so only one
        // crystal per id remains; without _isReborn the model goes straight to
        // HKScene_Rift.AddCrystal.
        if (_isReborn) {
            if (HKScene_Rift.crystalDic.ContainsKey(_model.id)) {
                HKSpriteMonsterL crystal = HKScene_Rift.crystalDic[_model.id];
                if (null != crystal && !crystal.IsDead()) {
                    crystal.Dead(); // 站在水晶上调试，复活会重复
                }
                HKScene_Rift.crystalDic.Remove(_model.id);
            }
        }
        HKScene_Rift.AddCrystal(_model);
    }

    /// <summary>
    /// 更改水晶血量
    /// </summary>
    /// <param name="_id"></param>
    /// <param name="_hp"></param>
    public void ChangeCrystalHP(int _id, int _hp) {
        if (!CommonTools.IsInRift()) {
            return;
        }
        // Unknown ids are logged and ignored; only the data hp is written, and this method does
        // not refresh any UI.
        if (!HKScene_Rift.crystalDic.ContainsKey(_id)) {
            HKDebug.Error("服务器通知更改时空裂隙中水晶血量，但是没找到对应的水晶", "HKDEBUG");
            return;
        }
        HKScene_Rift.crystalDic[_id].Data.hp = _hp;
    }

    /// <summary>
    /// 血量更新通知
    /// </summary>
    /// <param name="spriteL"></param>
    public void BossHpChange(HKSpriteL spriteL) {
        if (!CommonTools.IsInRift()) {
            return;
        }
        // Sprites that are not HKSpriteMonsterL are ignored.
        if (!(spriteL is HKSpriteMonsterL)) {
            return;
        }
        HKBossNameHpWindow.BossHpChange(spriteL);
    }

    /// <summary>
    /// 设置收益结算
    /// </summary>
    /// <param name="_list"></param>
    public void SetRiftDetailsTipsPlays(List<RiftProfitTipsItemModel> _list) {
        // Fills the profit window with the settlement list; the data is dropped unless that window
        // is open and active.
        if (!HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.RiftProfitTipsWindow)) {
            return;
        }
        HKRiftProfitTipsWindow riftProfitTipsWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.RiftProfitTipsWindow).GetComponent<HKRiftProfitTipsWindow>();
        if (!riftProfitTipsWindow.gameObject.activeInHierarchy) {
            return;
        }
        riftProfitTipsWindow.SetData(_list);
    }

    /// <summary>
    /// 打开提示战利品结果窗
    /// </summary>
    /// <param name="_type">1是时空裂隙，2是场景内-时空裂隙</param>
    public void OpenRiftGetProfitTipsWin(int _type) {
        // The window is closed first so it can be moved to the right container: _type 1 uses the
        // rift window and the CommonUI root, 2 uses the rift scene window and the GuanQiaUI root.
        // Any other _type, or a closed source window, returns before any request is sent.
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.RiftProfitTipsWindow);
        Transform refContainer = null;
        HKUIDefine.RootType rootType = HKUIDefine.RootType.CommonUI;
        // 时空裂隙画面
        if (_type == 1) {
            if (!HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.RiftWindow)) {
                return;
            }
            rootType = HKUIDefine.RootType.CommonUI;
            HKUIRiftWindow riftWin = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.RiftWindow).GetComponent<HKUIRiftWindow>();
            refContainer = riftWin.riftProfitTipsContainer;
        }
        // 时空裂隙副本
        else if (_type == 2) {
            if (!HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.RiftSceneWin)) {
                return;
            }
            rootType = HKUIDefine.RootType.GuanQiaUI;
            HKUIRiftSceneWin riftWin = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.RiftSceneWin).GetComponent<HKUIRiftSceneWin>();
            refContainer = riftWin.riftProfitTipsContainer;
        }
        if (null == refContainer) {
            return;
        }
        
        // The profit request goes out before the window is opened; SetRiftDetailsTipsPlays(list)
        // fills it only once it is open and active.
        HKRequestManager.getInstance().RiftGetProfit();
        HKRiftProfitTipsWindow riftProfitTipsWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.RiftProfitTipsWindow, true).GetComponent<HKRiftProfitTipsWindow>();
        riftProfitTipsWindow.GetComponent<HKUIWindow>().Root = rootType;
        // Scale and position are reset after the parent change, which places the window at the
        // container's origin at unit scale.
        riftProfitTipsWindow.transform.parent = refContainer;
        riftProfitTipsWindow.transform.localScale = Vector3.one;
        riftProfitTipsWindow.transform.localPosition = Vector3.zero;
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.RiftProfitTipsWindow);
    }

    /// <summary>
    /// 关闭提示战利品结果窗
    /// </summary>
    /// <param name="_type"></param>
    public void CloseRiftGetProfitTipsWin(int _type) {
        // JoyPanel is reopened even when the profit window is already closed.
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel);
        if (!HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.RiftProfitTipsWindow)) {
            return;
        }
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.RiftProfitTipsWindow);
    }

    /// <summary>
    /// 判定是否需要显示结算界面中的小队列表
    /// </summary>
    /// <returns></returns>
    public bool IsShowTeamHeroListForLord() {
        if (!HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.Lord)) {
            return false;
        }
        // 进入场景by队长
        if (MeanwhileIntoSceneNum <= 1) {
            return false;
        }
        string nowSceneName = HKSingletonMonoBehaviour<HKLoadSceneManager>.GetInstance().nextSceneName;
        // 场景之间切换，正好是场景切换goal
        if (!string.IsNullOrEmpty(nowSceneName) && nowSceneName == "HKScene_ShiKongLieXi" || MeanwhileIntoSceneNum > 1 && string.IsNullOrEmpty(nowSceneName)) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 用于结算界面展示小队数据
    /// </summary>
    public List<PlayerItemModel> GetTeamPlayersForLord() {
        // Copies each team member into a new PlayerItemModel in list order; an empty team gives an
        // empty list.
        List<PlayerItemModel> list = new List<PlayerItemModel>();
        List<TeamHeroItem> teamHeroItem = HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().guildTeamHeroList;
        {
            PlayerItemModel itemModel;
            TeamHeroItem refItem;
            for (int i = 0; i < teamHeroItem.Count; i++) {
                itemModel = new PlayerItemModel();
                refItem = teamHeroItem[i];
                itemModel.id = refItem.heroId;
                itemModel.job = refItem.job;
                itemModel.grade = refItem.grade;
                itemModel.MemberName = refItem.heroName;
                itemModel.fightNum = refItem.power;
                list.Add(itemModel);
            }
        }
        return list;
    }

    /// <summary>
    /// Inside a rift the order is stored by source sprite id, replacing any older one, and runs at
    /// once only when the source has no current spell; otherwise it waits for a call to
    /// SpriteMoveTarget(id). Outside a rift it runs at once and is not stored.
    /// </summary>
    public void AddSpriteMoveTarget(SpriteMoveTargetInfo info)
    {
        if (CommonTools.IsInRift()) {
            int targetSpriteId = info.sourceSprite.Data.id;
            if (dicMove.ContainsKey(targetSpriteId)) {
                dicMove.Remove(targetSpriteId);
            }
            dicMove.Add(targetSpriteId, info);
            if (info.sourceSprite.CurrentSpellDataL == null) {
                SpriteMoveTarget(targetSpriteId);
            }
        }
        else {
            SpriteMoveTarget(info);
        }
    }

    /// <summary>
    /// Replays the stored order for this id; an id with no stored order does nothing.
    /// </summary>
    public void SpriteMoveTarget(int sourceSpriteId, bool logMove = false)
    {
        if (dicMove.ContainsKey(sourceSpriteId)) {
            SpriteMoveTarget(dicMove[sourceSpriteId],logMove);
            if (logMove) {
                Debug.LogError(string.Format(dicMove[sourceSpriteId].sourceSprite.Data.m_name_i18n + "            移动"));
            }
        }
    }

    /// <summary>
    /// Moves a monster toward its target, correcting its speed for the gap between the server
    /// position and the client position.
    /// </summary>
    public void SpriteMoveTarget(SpriteMoveTargetInfo info, bool logMove = false)
    {
        int sourceType = info.sourceType;
        HKSpriteL sourceSprite = info.sourceSprite;
        int targetType = info.targetType;
        HKSpriteL targetSprite = info.targetSprite;
        float sourceX = info.sourceX;
        float sourceZ = info.sourceZ;

        if (null == sourceSprite || null == targetSprite) {
            return;
        }

        float sourceSpeed = sourceSprite.Data.move_speed;
        float faultDistance = Vector3.Distance(new Vector3(sourceX, sourceSprite.HKTransform.position.y, sourceZ), sourceSprite.HKTransform.position);
        HKDebug.Log("fault distance = " + faultDistance, "g", "HKDEBUG");
        // With more than 1 unit of drift, the speed is chosen so the client covers its own
        // distance in the time the server copy needs. For example, move_speed 5 with the server
        // position 10 from the target gives runTime 2, and a client 14 away then runs at 7. With
        // drift within 1 unit, move_speed is used as is.
        if (faultDistance > 1) {
            float targetDistance = Vector3.Distance(new Vector3(sourceX, sourceSprite.HKTransform.position.y, sourceZ), targetSprite.HKTransform.position);
            float runTime = targetDistance / sourceSprite.Data.move_speed;
            float nowDistance = Vector3.Distance(sourceSprite.HKTransform.position, targetSprite.HKTransform.position);
            sourceSpeed = nowDistance / runTime;
        }

        HKDebug.Log("fault server speed = " + sourceSpeed, "g", "HKDEBUG");

        if (null != sourceSprite && null != targetSprite) {
            // Only a monster source is moved, and it must be an HKSpriteMonsterL or the cast throws.
            if (sourceType == (int)HKSpriteDefine.ServerSpriteType.monster) {
                HKSpriteMonsterL sourceMonster = (HKSpriteMonsterL)sourceSprite;
                sourceMonster.RunForce();
                sourceMonster.ForceUpdateRunSpeed(sourceSpeed);
                sourceMonster.moveTargetTransform = targetSprite.transform;
                if (logMove) {
                    Debug.LogError(string.Format("{0},{1}", sourceMonster.Data.m_name_i18n, sourceSpeed));
                }
            }
        }
    }
}

/// <summary>
/// A move order as received from the server: who moves, toward whom, and where the server saw the
/// mover. sourceX and sourceZ feed the speed correction in SpriteMoveTarget, and sourceType decides
/// whether anything moves.
/// </summary>
public class SpriteMoveTargetInfo {

    /// <summary>
    /// 移动者类型
    /// </summary>
    public int sourceType;

    /// <summary>
    /// 移动者
    /// </summary>
    public HKSpriteL sourceSprite;

    /// <summary>
    /// 目标类型
    /// </summary>
    public int targetType;

    /// <summary>
    /// 目标
    /// </summary>
    public HKSpriteL targetSprite;

    /// <summary>
    /// 服务器给的移动者坐标
    /// </summary>
    public float sourceX;

    /// <summary>
    /// 服务器给的移动者坐标
    /// </summary>
    public float sourceZ;
}
