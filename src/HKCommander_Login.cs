/*
 * Handles the login-phase replies. The login reply stores account details, then either asks for
 * the role list on a normal login or asks to rejoin with the stored hero id during a reconnect.
 * The role list reply builds one HKHeroData per role, rebuilds each role's equipment from three
 * comma-separated strings, and broadcasts the array. The join-game reply requests role info. On a
 * reconnect it also restarts the heartbeat and finishes the reconnection.
 */
using System;
using HKNetCore;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 登录请求信息
/// </summary>
public class C100001_LoginBack
{
    /// <summary>
    /// 登录请求信息 
    /// </summary>
    public static void parseData()
    {
        // Status 1 is followed by the account id, name, password and server id; any other status
        // reads nothing more.
        byte isLoginSuccess = HKNetWorkMessageBack.ReadByte();
        if (isLoginSuccess == 1)
        {
            //读取服务器下发的登录数据
            HKSingletonMonoBehaviour<HKAccountData>.GetInstance().AccountId = HKNetWorkMessageBack.ReadString();
            HKSingletonMonoBehaviour<HKAccountData>.GetInstance().AccountName = HKNetWorkMessageBack.ReadString();
            HKSingletonMonoBehaviour<HKAccountData>.GetInstance().AccountPwd = HKNetWorkMessageBack.ReadString();
            HKSingletonMonoBehaviour<HKAccountData>.GetInstance().ServerId = HKNetWorkMessageBack.ReadInt();

            //正常的登陆请求
            if (HKSingletonMonoBehaviour<HKNetReconnection>.GetInstance().state == HKApplicationDefine.NetReconnectionType.NONE)
            {
                HKDebug.Log("LoginDataBase Success.....");
                //发送角色列表请求
                HKRequestManager.getInstance().reqRoleList();
                HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().GaeaDataSDKLogin(HKSingletonMonoBehaviour<HKAccountData>.GetInstance().AccountName, HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().ChannelName);

                // The key is the account id plus "#RoleCreate". When it is absent, the create-role
                // SDK event is sent and the key is written, so later logins of that account send
                // the role-login event instead.
                if (!HKPlayerPrefs.HasKey(HKSingletonMonoBehaviour<HKAccountData>.GetInstance().AccountId + "#RoleCreate"))
                {
                    HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().GaeaDataSDKCreateRole(HKSingletonMonoBehaviour<HKAccountData>.GetInstance().AccountId, HKSingletonMonoBehaviour<HKAccountData>.GetInstance().ServerId.ToString());
                    HKPlayerPrefs.SetString(HKSingletonMonoBehaviour<HKAccountData>.GetInstance().AccountId + "#RoleCreate", "RoleCreate");
                }
                else
                {
                    HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().GaeaDataSDKRoleLogin(HKSingletonMonoBehaviour<HKAccountData>.GetInstance().AccountId, HKSingletonMonoBehaviour<HKAccountData>.GetInstance().ServerId.ToString(), 0);
                }
            }
            //断线重连
            else if (HKSingletonMonoBehaviour<HKNetReconnection>.GetInstance().state == HKApplicationDefine.NetReconnectionType.RECONNECT_LONGIN_ING)
            {
                // The rejoin uses HKSpriteManager.heroId, which the enter-main-city handler sets,
                // so no role list is requested on this path.
                HKRequestManager.getInstance().reqJoinGame(HKSpriteManager.heroId);
            }
        }

        // This runs whatever the status or reconnect state. So a failed login, or a state that is
        // neither NONE nor a reconnect login, still sets the connection flag to GameServer.
        HKApplicationEvent.gameConnectionFlag = HKApplicationDefine.HKServerFlag.GameServer;
    }
}

/// <summary>
/// 查询角色列表
/// </summary>
public class C100003_RoleListBack
{
    /// <summary>
    /// 解析角色列表
    /// </summary>
    public static void parseData()
    {
        HKSingletonMonoBehaviour<HKWaittingWindowTools>.GetInstance().closeWaittingWindow();
        // The role count is a single byte, so at most 255 roles. Zero yields an empty array that
        // is still broadcast.
        byte roleNum = HKNetWorkMessageBack.ReadByte();
        HKSingletonMonoBehaviour<HKAccountData>.GetInstance().roleNum = roleNum;
        HKHeroData[] roleData = new HKHeroData[roleNum];

        for (int index = 0; index < roleNum; index++)
        {
            HKHeroData data = new HKHeroData();
            data.id = HKNetWorkMessageBack.ReadInt();
            data.m_name_i18n = HKNetWorkMessageBack.ReadString();
            data.occupation = HKNetWorkMessageBack.ReadByte();
            data.level = (ObscuredInt)HKNetWorkMessageBack.ReadShort();
            data.playerTitle = HKNetWorkMessageBack.ReadByte();
            data.isLastLogin = HKNetWorkMessageBack.ReadByte();
            data.hp_max = (ObscuredInt)HKNetWorkMessageBack.ReadInt();
            data.attack = (ObscuredInt)HKNetWorkMessageBack.ReadInt();
            data.defence = (ObscuredInt)HKNetWorkMessageBack.ReadInt();
            data.critical = (ObscuredInt)HKNetWorkMessageBack.ReadInt();
            data.critical_break = (ObscuredInt)HKNetWorkMessageBack.ReadInt();
            data.critical_multiple = (ObscuredFloat)HKNetWorkMessageBack.ReadInt();
            data.critical_break_multiple = (ObscuredFloat)HKNetWorkMessageBack.ReadInt();
            data.power = (ObscuredInt)HKNetWorkMessageBack.ReadInt();
            data.avatarid = HKNetWorkMessageBack.ReadString();
            // The avatar, strengthen and stone strings are read in that order and matched by
            // position in ParaseInfo, which returns null when their counts disagree.
            string strenthen = HKNetWorkMessageBack.ReadString();
            string stone = HKNetWorkMessageBack.ReadString();
            List<HKItemDataL> items = ParaseInfo(data.avatarid, strenthen, stone);
            data.items = items;
            data.curr_exp = HKNetWorkMessageBack.ReadInt();
            // LvMaxExp is only set when the occupation level table has a row for this occupation
            // and level; otherwise it keeps its default.
            Table_OccupationLevel levelData = HKSingletonMonoBehaviour<HKOccupationLevellManager>.GetInstance().GetOccupationLevelByLevel(data.occupation, data.level);
            if (levelData != null)
            {
                data.LvMaxExp = (int)levelData.next_level_exp;
            }
            roleData[index] = data;
        }

        HKEventSystem.getInstance().broadcastEvent((int)HkEvents.ReceiveRoleList, roleData);
    }

    /// <summary>
    /// Builds the equipment list from parallel comma-separated strings: equipment ids, strengthen
    /// grades, and stone groups whose ids are split by semicolons. For example, avatar "101,202",
    /// strengthen "3,x" and stone "5;6," give item 101 with grade 3 and stones [5,6], and item 202
    /// with no grade set and no stones, provided both ids exist in the item table.
    /// </summary>
    public static List<HKItemDataL> ParaseInfo(string _avatar, string _strengthen, string  _stone) {
        string stone = _stone;
        string strengthen = _strengthen;

        string[] equips = _avatar.Split(',');
        string[] stones = stone.Split(',');
        string[] strengthens = strengthen.Split(',');
        if (equips.Length <= 0 || stones.Length <= 0)
        {
            HKDebug.Log("角色没有装备");
            return null;
        }
        // Mismatched counts return null rather than an empty list, so callers can receive null.
        if (equips.Length != stones.Length)
        {
            HKDebug.Log("装备长度和宝石长度不符合");
            return null;
        }
        if (equips.Length != strengthens.Length)
        {
            HKDebug.Log("装备长度和强化信息长度不符合");
            return null;
        }
        List<HKItemDataL> items = new List<HKItemDataL>();
        for (int index = 0; index < equips.Length; index++)
        {
            string equipId = equips[index];
            string stoneId = stones[index];
            string strengthenid = strengthens[index];
            int id = 0;
            // An equipment entry that is not a number, or whose id the item table does not know,
            // is skipped, so the list can be shorter than the input.
            if (int.TryParse(equipId, out id))
            {
                HKItemDataBase itemBase = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(id);
                if (itemBase == null)
                {
                    HKDebug.Error("获取装备基础信息失败 = " + id);
                    continue;
                }
                HKItemDataL itemLocal = new HKItemDataL();
                itemLocal.itemModelId = id;
                itemLocal.itemModel = itemBase;
                // The slot position comes from the item's base data, not from its place in the
                // avatar string.
                itemLocal.postion =(short) itemBase.equipment_position;
                int strengthenId = 0;
                if (int.TryParse(strengthenid, out strengthenId))
                {
                    itemLocal.strengthenGrade = strengthenId;
                }
                // An empty stone entry leaves StoneIds unset. Ids in a group that fail to parse
                // are dropped, while the rest are kept.
                if (!string.IsNullOrEmpty(stoneId))
                {
                    string[] splits = stoneId.Split(';');
                    if (splits.Length > 0)
                    {
                        List<int> stoneIds = new List<int>();
                        for (int stoneindex = 0; stoneindex < splits.Length; stoneindex++)
                        {
                            string stoneid = splits[stoneindex];
                            int stoneField = 0;
                            if (int.TryParse(stoneid, out stoneField))
                            {
                                stoneIds.Add(stoneField);
                            }
                        }
                        itemLocal.StoneIds = stoneIds.ToArray();
                    }
                }
                items.Add(itemLocal);
            }
        }
        return items;
    }
}

/// <summary>
/// 加入游戏--后续请求信息
/// </summary>
public class C100004_JoinGameBack
{
    /// <summary>
    /// 加入游戏--后续请求信息
    /// </summary>
    public static void parseData()
    {
        byte errorCode = HKNetWorkMessageBack.ReadByte();
        if (errorCode == 1)
        {
            // Status 1 clears isNetCloseed. During a reconnect login, the reconnection is marked
            // successful, the heartbeat is restarted, and role info is requested with flag 1, the
            // runtime scene name and the hero's position, before the reconnection is finished.
            // Otherwise role info is requested with flag 0, no scene name and a zero position.
            HKRequestManager.isNetCloseed = false;
            //正常进入游戏   
            if (HKSingletonMonoBehaviour<HKNetReconnection>.GetInstance().state != HKApplicationDefine.NetReconnectionType.RECONNECT_LONGIN_ING)
            {
                // 请求角色信息
                HKRequestManager.getInstance().reqRoleInfo((byte)0, string.Empty, UnityEngine.Vector3.zero);
                // The two channel checks are separate ifs, each comparing ChannelName with its own
                // channel string. The user-center argument is "heroId,ServerId", and the activity
                // check gets "AccountName,heroId,ServerId".
                if (HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().ChannelName.Equals(HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().AppstoreChannelStr))
                {
                    HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().IsShowToolbarSDK(false);
                    HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().UserCenter(HKSpriteManager.heroId+","+ HKSingletonMonoBehaviour<HKAccountData>.GetInstance().ServerId);
                }
                if (HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().ChannelName.Equals(HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().EyougameChannelStr))
                {
                    string accountData = HKSingletonMonoBehaviour<HKAccountData>.GetInstance().AccountName + "," + HKSpriteManager.heroId + "," + HKSingletonMonoBehaviour<HKAccountData>.GetInstance().ServerId;
            
                    HKDebug.LogBlue("checkFbActivityCount : "+ accountData);
                    HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().CheckFBActivityCount(accountData);
                }
                
            }
            else
            {
                //重连游戏
                HKSingletonMonoBehaviour<HKNetReconnection>.GetInstance().reConnectionSuccess();
                //开始心跳
                HKSingletonMonoBehaviour<HKSampleHeartSendManager>.GetInstance().StartSendHeart();
                // 请求角色信息
                HKRequestManager.getInstance().reqRoleInfo((byte)1, HKToolsUtil.GetCurrentSceneNameByRuntime(), HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.transform.position);
                //完成重连
                HKSingletonMonoBehaviour<HKNetReconnection>.GetInstance().finishNetReconnection(true);
            }
        }
        else
        {
            // On failure the waiting window is closed here, which the success path does not do,
            // and then the error code is read.
            HKSingletonMonoBehaviour<HKWaittingWindowTools>.GetInstance().closeWaittingWindow();
            int eCode = HKNetWorkMessageBack.ReadInt();
            HKTipsMsg tips = HKSingletonMonoBehaviour<HKTipMsgDataManager>.GetInstance().getTipMsg(eCode);
            // getTipMsg may return null for an unknown code, as the delete handler checks too.
            if (tips != null)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(tips.value, false);
            }

            HKDebug.Log("msg errorcode is" + eCode);
        }
    }
}
