/*
 * Builds and sends the client's requests to the game server. Nearly every public method creates a
 * message bean keyed by a numeric command, writes that same command as the first field, and
 * appends its arguments in a fixed order and width before passing the bean to the static send.
 * send hands the bean to the network manager. When the result is not 1, send runs sendMsgFail,
 * which shows a disconnect, reconnect or relogin dialog depending on the reconnection state and
 * scene, then stops the heartbeat. A few requests first change shared singletons (waiting window,
 * forge inlay type, hero spell records) or prepend a random short when the dev config enables
 * random seeds. The attack-batch writers rely on two private counters whose skip rules mirror
 * their write loops, so each leading count matches the blocks that follow.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Request builder shared through the static instance; send, sendMsgFail, SendHeartBeat and the two
/// boolTobyte helpers are static and work without it. Request methods share one shape: create the
/// bean with the command number, add that number again, append the arguments with explicit casts
/// that fix each field's width, then call send. Changing a cast or the order of add calls changes
/// the bytes the other end reads.
/// </summary>
public class HKRequestManager : IHKRequestManager
{
    /// <summary>
    /// Created once when the type is first used and handed out by getInstance; every field of this
    /// class is static, so any instance behaves the same as this one.
    /// </summary>
    static HKRequestManager instance = new HKRequestManager();

    //是否通知了单点登录
    public static bool isOneLogin = false;

    public static bool isNet = false;

    public static bool isHeart = false;

    /// <summary>
    /// Latch for sendMsgFail: the first handled send failure sets it, and later failures return
    /// early instead of stacking more dialogs. Nothing in this class sets it back to false.
    /// </summary>
    public static bool isNetCloseed = false;


    public static HKRequestManager getInstance()
    {
        return instance;
    }


    /// <summary>
    /// Returns the network manager's result unchanged. Only the value 1 counts as success here; any
    /// other value, such as 0 or a negative code, runs sendMsgFail before returning. Callers that
    /// ignore the return value still get the failure handling.
    /// </summary>
    public static int send(HKNetCore.HKMessageBean _command)
    {
        int result = HKNetManager.GetInstance().SendMessage(_command);
        if (result != 1)
        {
            sendMsgFail();
        }
        return result;
    }

    /// <summary>
    /// Reacts to a failed send. It does nothing while the game connection flag is STOPED or after a
    /// failure has already been latched. Otherwise it sets the latch and picks a dialog from the
    /// reconnection state. NONE shows a disconnect or relogin prompt. RECONNECT_LONGIN_ING ends the
    /// reconnection as failed and sends the player to relogin. Any other state opens no dialog.
    /// Every path past the two guards stops the heartbeat last.
    /// </summary>
    public static void sendMsgFail()
    {
        //游戏没链接
        if (HKApplicationEvent.gameConnectionFlag == HKApplicationDefine.HKServerFlag.STOPED)
        {
            // With no game connection there is no session to report as lost. The latch is left
            // untouched here, so a failure after a later connection is still handled.
            return;
        }
        if (isNetCloseed)
        {
            return;
        }
        // Set before any dialog opens. A send that fails again from inside a dialog callback
        // therefore returns at the check above instead of opening a second dialog.
        isNetCloseed = true;

        //游戏中网络断开
        if (HKSingletonMonoBehaviour<HKNetReconnection>.GetInstance().state == HKApplicationDefine.NetReconnectionType.NONE)
        {
            // The reconnection helper's net-cut window is closed before either dialog below opens.
            HKSingletonMonoBehaviour<HKNetReconnection>.GetInstance().netCutCloseWindow();
            // Reason code 10004, or being on the login scene, gets a one-button dialog with no
            // reconnect choice. Every other case in the NONE state gets the two-button reconnect
            // prompt.
            if (HKSingletonMonoBehaviour<HKNetReconnection>.GetInstance().netCutresReason == 10004 ||
                HKToolsUtil.GetCurrentSceneNameByRuntime() == "HKScene_Login")
            {
                Action<object> callfuns = delegate(object obj)
                {
                    // Time scale is forced back to 1 before the relogin window opens, whatever
                    // value it had while the dialog was shown.
                    Time.timeScale = 1.0f;
                    HKApplicationEvent.ReloginWindow(true);
                };
                // Both branches use the same callback; only the displayed text differs between the
                // login scene and reason 10004 on another scene.
                if (HKToolsUtil.GetCurrentSceneNameByRuntime() == "HKScene_Login")
                {
                    HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openoOneButtonDialogWindow(callfuns, "网络连接已经断开请尝试重新连接");
                }
                else
                {
                    HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openoOneButtonDialogWindow(callfuns, "此账号已在另一机器登录 返回登录界面");
                }
            }
            else
            {
                // Two-button callback. Yes restores time scale and starts reconnection with
                // argument 3. No goes straight to the relogin window with true and leaves time
                // scale as it was.
                Action<bool, object> callfun = delegate(bool yes, object obj)
                {
                    if (yes)
                    {
                        Time.timeScale = 1.0f;
                        HKSingletonMonoBehaviour<HKNetReconnection>.GetInstance().startNetReconnection(3);
                    }
                    else
                    {
                        HKApplicationEvent.ReloginWindow(true);
                    }
                };
                // The text, a null and the two button labels are passed in this order.
                HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openCommonDialogWindow(callfun, "网络连接已经断开请尝试重新连接", null, "取   消", "确   认");
            }
        }
        else if (HKSingletonMonoBehaviour<HKNetReconnection>.GetInstance().state == HKApplicationDefine.NetReconnectionType.RECONNECT_LONGIN_ING)
        {
            // Callback for a failed reconnection: it restores time scale and opens the relogin
            // window with false, where the NONE branch passes true.
            Action<object> callfun = delegate(object obj)
            {
                Time.timeScale = 1.0f;
                HKApplicationEvent.ReloginWindow(false);
            };
            // The reconnection is finished with false first, and only then does the failure dialog
            // open.
            HKSingletonMonoBehaviour<HKNetReconnection>.GetInstance().finishNetReconnection(false);
            HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openoOneButtonDialogWindow(callfun, "重新连接失败 返回登录界面");
        }

        //关闭心跳
        HKSingletonMonoBehaviour<HKSampleHeartSendManager>.GetInstance().StopSendHeart();
    }

    /// <summary>
    /// Heartbeat as an instance call: command 102000 with no payload beyond the command field. The
    /// log line runs even when send fails. SendHeartBeat builds the same message statically and
    /// also returns the send result.
    /// </summary>
    public void sendHertPackage()
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(102000);
        message.add(102000);

        send(message);
        HKDebug.Log("send heart");
    }

    /// <summary>
    /// Delay test request, command 102002, carrying nothing beyond the command field.
    /// </summary>
    public void reqNetDealyTest()
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(102002);
        message.add(102002);


        send(message);
    }
    /// <summary>
    /// The GM command text is sent only while the network manager reports a connection. When
    /// disconnected nothing is built or sent, so sendMsgFail is not reached.
    /// </summary>
    public void reqGMCommd(string commd)
    {
        if (HKNetManager.GetInstance().getConnectState())
        {
            HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(400000);
            message.add(400000);
            message.add(commd);
            send(message);
        }
    }

    /// <summary>
    /// Overrides the base member. Like reqGMCommd it checks the connection first, so client log
    /// text produced while offline is dropped instead of raising the disconnect dialog.
    /// </summary>
    public override void reqClientLog(string log)
    {
        if (HKNetManager.GetInstance().getConnectState())
        {
            HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(400001);
            message.add(400001);
            message.add(log);
            send(message);
        }
    }

    /// <summary>
    /// 请求登陆
    /// </summary>
    public void reqLoginAccount(string _account, string _password)
    {
        // Field order after the command: byte 0, server id, account, password, local version,
        // device token, channel name, app id, platform, three device ids, ip, app version. Each
        // add appends in turn, so inserting a field shifts every field after it.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(100001);
        message.add(100001);
        message.add((byte) 0);
        message.add(HKApplicationEvent.GameServerId);
        message.add(_account);
        message.add(_password);
        string version = HKApplicationEvent.GetLocalVersionFile().localVersion;
        message.add(version);
        string deviceToken = HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().DeviceTokenStr;
        message.add(deviceToken);
        
        string channelName = HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().ChannelName;
        HKDebug.Log("channel name = "+ channelName);
        message.add(channelName);
        
        string appId = HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().GaeaAppID;
        message.add(appId);

        string platform = HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().PlatformStr;

        message.add(platform);
        HKDebug.Log("_account : " + _account + " version : " + version + " deviceToken : " + deviceToken + "  channe : " + channelName);


        string deviceID = HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().DeviceID;
        message.add(deviceID);
        string deviceID1 = HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().DeviceID1;
        message.add(deviceID1);
        string deviceID2 = HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().DeviceID2;
        message.add(deviceID2);

        string ip = HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().IpStr;
        message.add(ip);

        string appVersion = HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().AppVersion;
        message.add(appVersion);
        HKDebug.Log("LoginRequest Data : " + appId + " " + platform + " " + channelName + " " + deviceID + " " + deviceID1 + " " + deviceID2 + " " + ip + " " + appVersion);

        // The login stage event below fires right after this call, whatever send returned.
        send(message);
        HKToolsUtil.GaeaStageEvent("Login-Begin");
    }

    /// <summary>
    /// 请求角色列表
    /// </summary>
    public void reqRoleList()
    {
        // Role list request, command 100003, with no payload.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(100003);
        message.add(100003);
        send(message);
    }

    //请求进入游戏
    public void reqJoinGame(int roleid)
    {
        // Role id as a full int. The Login-End stage event is reported as soon as the request is
        // sent, not when a reply arrives.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(100004);
        message.add(100004);
        message.add(roleid);
        send(message);

        HKToolsUtil.GaeaStageEvent("Login-End");
    }

    //请求位置信息
    public void reqPointInfo(byte flag, Vector3 point, float angle, bool changeDir, Vector3 dir)
    {
        // Movement sync: the flag byte, then x, y, z and angle as floats. reqPointInfoForSkill
        // writes the identical layout under 100205.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(100201);
        message.add(100201);
        message.add(flag);
        message.add(point.x);
        message.add(point.y);
        message.add(point.z);
        message.add(angle);
        send(message);
        HKWorldBossManager.Log("!!!send hero point = " + Time.time + "       flag = " + flag + "   point = " + point);
    }

    //请求位置信息(回城)
    public void reqMianCityPointInfo(Vector3 point)
    {
        // Return-to-city position: only x, y and z floats, with no flag or angle, unlike
        // reqPointInfo.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(100202);
        message.add(100202);
        message.add(point.x);
        message.add(point.y);
        message.add(point.z);
        HKDebug.Log("send point = " + point);
        send(message);
    }

    ////请求位置信息
    public void reqPointInfoForSkill(byte flag, Vector3 point, float angle, bool changeDir, Vector3 dir)
    {
        // Same payload as reqPointInfo; only the command number 100205 differs.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(100205);
        message.add(100205);
        message.add(flag);
        message.add(point.x);
        message.add(point.y);
        message.add(point.z);
        message.add(angle);
        send(message);
        HKWorldBossManager.Log("!!!send hero point = " + Time.time + "       flag = " + flag + "   point = " + point);
    }

    //请求角色信息
    public void reqRoleInfo(byte isCutNetReConnection, string sceneName, Vector3 postion)
    {
        // The reconnect flag byte leads, then the scene name string, then the position as three
        // floats.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(100006);
        message.add(100006);
        message.add(isCutNetReConnection);
        message.add(sceneName);
        message.add(postion.x);
        message.add(postion.y);
        message.add(postion.z);
        send(message);
    }

    //请求判断是否可以创建角色
    public void reqCheckCreateRole()
    {
        // Creation-eligibility request, command 100007, with no payload.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(100007);
        message.add(100007);
        send(message);
    }
    //请求创建角色
    public void reqCreateRole(string name, byte occupation, byte sex)
    {
        // Name string, then occupation and sex bytes. The create-role stage event is reported
        // after the send.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(100008);
        message.add(100008);
        message.add(name);
        message.add(occupation);
        message.add(sex);
        send(message);

        HKToolsUtil.GaeaStageEvent("Create-Role-Begin");
    }

    //请求删除角色
    public void reqDeleteRole(int roleId)
    {

        // Role id written as a full int.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(100009);
        message.add(100009);
        message.add(roleId);

        send(message);
    }

    //请求申请打开或者关闭界面
    public void reqOpenOrCloseView(bool isOpen)
    {
        // Opening sends 0x02 and closing sends 0x01. The value starts at the open case and is
        // overwritten only when isOpen is false.
        byte viewOperatType = 0X02;
        if (isOpen == false)
        {
            viewOperatType = 0X01;
        }
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(100010);
        message.add(100010);
        message.add(viewOperatType);
        send(message);
    }

    //请求同步主角时装状态
    public void reqFashionStateSave()
    {
        // One byte per slot in weapon, coat, wing order: 0 when the hero has that fashion item and
        // 1 when the slot is null. Hero is dereferenced for every slot, so it must exist when this
        // is called.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(103101);
        message.add(103101);
        message.add(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.FashionWeapon != null ? (byte)0 : (byte)1);
        message.add(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.FashionCoat != null ? (byte)0 : (byte)1);
        message.add(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.FashionWing != null ? (byte)0 : (byte)1);
        send(message);
    }

    /// <summary>
    /// Bag position and count, both as shorts. reqSaleItem writes the same two fields under 100505.
    /// </summary>
    public void reqUseItem(short postion, short num)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(100503);
        message.add(100503);
        message.add(postion);
        message.add(num);
        send(message);
    }

    public void reqSaleItem(short postion, short num)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(100505);
        message.add(100505);
        message.add(postion);
        message.add(num);
        send(message);
    }

    /// <summary>
    /// Moves an item from the source to the target bag position; both are shorts, in that order.
    /// </summary>
    public void reqUpdatePostionItem(short srcPostion, short targetPostion)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(100506);
        message.add(100506);
        message.add(srcPostion);
        message.add(targetPostion);
        send(message);
    }

    /// <summary>
    /// Auto-equip request, command 100508, with no payload.
    /// </summary>
    public void reqAutoPutOnEquip()
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(100508);
        message.add(100508);
        send(message);
    }

    /// <summary>
    /// Opens an empty waiting window before building. Then it writes the equipment position, the
    /// material count as a short, and each material position. A null list throws at Count after the
    /// window is already open.
    /// </summary>
    public void reqGrowupPreview(short equipPos, List<short> materialPosList)
    {
        HKSingletonMonoBehaviour<HKWaittingWindowTools>.GetInstance().openWaittingWindow(string.Empty);

        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101700);
        message.add(101700);
        message.add(equipPos);
        message.add((short)materialPosList.Count);
        for (int index = 0; index < materialPosList.Count; index++)
        {
            message.add(materialPosList[index]);
        }
        send(message);
    }

    /// <summary>
    /// A waiting window opens once the list is known to be non-empty, before it is written.
    /// </summary>
    public void reqStrengthenItem(short postion, List<short> otherPostions)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101701);
        message.add(101701);
        message.add(postion);
        if (otherPostions == null || otherPostions.Count == 0)
        {
            message.add((byte)0);
            return;
        }
        HKSingletonMonoBehaviour<HKWaittingWindowTools>.GetInstance().openWaittingWindow(string.Empty);
        // The count goes out as a short, followed by one short per position — the same shape as
        // reqGrowupPreview.
        message.add((short)otherPostions.Count);
        foreach (short post in otherPostions)
        {
            message.add(post);
        }

        send(message);
    }

    public void reqStoneItem_Add(short equipPostion, byte holePostion, short stonePostion)
    {
        // The inlay type on the forge manager is set to 1 here, 2 in reqStoneItem_Del and 3 in
        // reqOpenSlot. The last of these three calls therefore leaves its own value there.
        HKDebug.LogOrange("请求镶嵌宝石:" + equipPostion + "|" + holePostion + "|" + stonePostion);

        HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().Inlay_Type = 1;
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101711);
        message.add(101711);
        message.add(equipPostion);
        message.add(stonePostion);
        // Wire order is equipment, stone, then hole. This differs from the parameter order of
        // equipment, hole, stone.
        message.add(holePostion);
        send(message);
    }
    public void reqStoneItem_Del(short equipPostion, byte holePostion)
    {
        // Sets inlay type 2, then sends the equipment position and the hole byte.
        HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().Inlay_Type = 2;
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101712);
        message.add(101712);
        message.add(equipPostion);
        message.add(holePostion);
        send(message);
    }

    public void reqOpenSlot(short pos)
    {
        // Sets inlay type 3, then sends only the equipment position.
        HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().Inlay_Type = 3;
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101713);
        message.add(101713);
        message.add(pos);
        send(message);
    }

    /// <summary>
    /// Position and count as shorts.
    /// </summary>
    public void reqGemMake(short pos, short num)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101714);
        message.add(101714);
        message.add(pos);
        message.add(num);
        send(message);
    }

    public void ReqSmelting(List<short> equipList)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101715);
        message.add(101715);
        // The count is written as a byte while each position is a short. The count field therefore
        // only represents lists of up to 255 entries.
        message.add((byte)equipList.Count);
        for (int index = 0; index < equipList.Count; index++)
            message.add(equipList[index]);

        send(message);
    }

    /// <summary>
    /// 合成套装
    /// </summary>
    /// <param name="pos"></param>
    public void ReqMakeSuit(short pos)
    {
        // Suit synthesis sends only the equipment position as a short.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101716);
        message.add(101716);
        message.add(pos);
        send(message);
    }

    /// <summary>
    /// Ranking type as a byte under 102301. The parameterless reqRankingListData further down uses
    /// a different command, 101310.
    /// </summary>
    public void reqRankingListData(byte _type)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(102301);
        message.add(102301);
        message.add(_type);

        send(message);
    }

    /// <summary>
    /// Sign-in data request, command 102401, with no payload.
    /// </summary>
    public void reqSignInData()
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(102401);
        message.add(102401);

        send(message);
    }

    /// <summary>
    /// The day goes out as a short.
    /// </summary>
    public void reqDoSign(short _day)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(102402);
        message.add(102402);
        message.add(_day);

        send(message);
    }

    /// <summary>
    /// The gift day goes out as a byte.
    /// </summary>
    public void reqGetGift(byte day)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(102501);
        message.add(102501);
        message.add(day);

        send(message);
    }


    //请求进入副本
    public void reqInstanceEnter(int instanceId, int configId)
    {
        // Both ids are cast to short, so values outside -32768..32767 keep only their low 16 bits.
        // reqQuickAttack and reqBuyInstanceTimes narrow their ids the same way.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101101);

        message.add(101101);
        message.add((short)instanceId);
        message.add((short)configId);
        send(message);
    }

    /// <summary>
    /// Dialog callback with the (bool, object) signature. A yes answer logs and quits the
    /// application; a no answer does nothing.
    /// </summary>
    private void IsErrorSceneCallback(bool isYes, object param)
    {
        if (isYes)
        {
            HKDebug.Log("退出游戏");
            Application.Quit();
        }
    }

    //请求离开副本
    public void reqInsatanceLeave(short instanceId)
    {
        // Instance result report. Its body changes with both the dev random-seed flag and the pass
        // flag, so its length is not fixed.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101102);

        message.add(101102);
        // The random short is written only when the dev config enables random seeds. With the flag
        // off, the pass flag becomes the first field after the command. Several other result
        // messages use the same optional prefix.
        if (HKDevSystemConfig.RandomSeed)
        {
            message.add(HKRandom.NextShort()); //随机种子生存
        }

        GuanQiaPlayData data = HKGuanQiaPlay.Instance.data;

        message.add(data.isPassCensorship); //是否通关

        // Details follow only for a pass flag of exactly 1: pass time as a short, then injured,
        // death and combo counts, then a byte count of picked-up drops and each drop's id and
        // number. Any other flag value goes straight to the spell fields.
        if (data.isPassCensorship == (byte) 1)
        {
            message.add((short) data.PassTime); //通关时间
            message.add(data.HeroInjuredNum); //受伤数量
            message.add(data.HeroDeathNum); //死亡数量
            message.add(data.ComboCountNum); //连击数

            //掉落品
            message.add((byte) data.PickUpDraops.Count);

            foreach (Item item in data.PickUpDraops)
            {
                HKDebug.Log("提交的物品： " + item.id + "数量:" + item.num,"iphone6");
                message.add(item.id);
                message.add(item.num);
            }
        }

        // These defaults go out when there is no hero or no valid minimum pair: spell 0 and
        // interval int.MaxValue.
        int spellId = 0;

        int interval = int.MaxValue;

        if (null != HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero)
        {
            int[] mins = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.GetMinSpellByDic();


            // Only a two-element array is used, read as [spell id, interval]. A null array or any
            // other length keeps the defaults.
            if (null != mins && mins.Length == 2)
            {
                spellId = mins[0];
                interval = mins[1];
            }

            // The spell play records are reset after the minimum has been read and before the
            // cooldown lookup. Moving this call earlier would change what GetMinSpellByDic sees.
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.ResetSpellPlayDic();
            
            // Half of the skill's cooldown reduction, truncated toward zero, comes off the
            // interval. Interval 1500 with reduction 301 gives (int)150.5 = 150, so 1350 is sent.
            // A reduction of exactly 0 leaves the interval alone. The lookup runs even when
            // spellId is still 0.
            float reduceCDValue = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.GetReduceCDBySkillId(spellId);
            if (reduceCDValue != 0)
            {
                int reduceValue = (int) (reduceCDValue/2f);
                interval = interval - reduceValue;
            }
        }
        message.add(spellId);
        message.add(interval);

        HKDebug.LogBlue("发送了离开申请  spellId = " + spellId + "    interval = " + interval);

        send(message);
    }

    //请求进行扫荡
    public void reqQuickAttack(int _instanceId, int _configId, int _attackNum)
    {
        // Instance and config ids as shorts and the sweep count as a byte, so a count above 255
        // wraps.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101110);
        message.add(101110);
        message.add((short)_instanceId);
        message.add((short)_configId);
        message.add((byte)_attackNum);
        send(message);
    }

    //副本次数购买
    public void reqBuyInstanceTimes(int _instanceId)
    {
        // Instance id narrowed to a short.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101112);
        message.add(101112);
        message.add((short)_instanceId);
        send(message);
    }


    /// <summary>
    /// 间章领取星级宝箱
    /// </summary>
    /// <param name="_id">宝箱表ID</param>
    public void GetInstanceStarsBox(int _id)
    {
        // The box id goes out as a full int, unlike the short instance ids used by the other
        // instance requests.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101115);
        message.add(101115);
        message.add(_id);
        send(message);
    }

    /// <summary>
    /// 离开同盟副本
    /// </summary>
    public void InstanceOfLeague()
    {
        // Leaving the league instance sends no payload.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101117);
        message.add(101117);
        send(message);
    }

    /// <summary>
    /// 请求精英副本通关
    /// </summary>
    /// <param name="_instanceId">Instance identifier.章节ID</param>
    public void InstanceOfBestPass(int _instanceId)
    {
        // Chapter id narrowed to a short.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101118);
        message.add(101118);
        message.add((short)_instanceId);
        send(message);
    }

    /// <summary>
    /// 佣兵副本 : 请求佣兵出生
    /// </summary>
    /// <param name="_mercenLServerId">Mercen l server identifier.</param>
    public void reqMercenLBornInInstance(int _mercenLServerId)
    {
        HKDebug.LogBlue("To服务器：佣兵出生");

        // The mercen's server id is written as a full int; reqMercenLDeadInInstace sends the same
        // field under 101214.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101213);
        message.add(101213);
        message.add(_mercenLServerId);
        send(message);
    }



    /// <summary>
    /// 请求进行多人中的技能
    /// </summary>
    public void requestMercenPlaySpellByMultiPlayer(int _spellId, int _targetType, int _targetId)
    {
        // Spell id, target type as a byte, target id. MercenAttackSprite writes the same layout
        // under 100908.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(100911);
        message.add(100911);
        message.add(_spellId);
        message.add((byte) _targetType);
        message.add(_targetId);

        HKDebug.Log("spell id = " + _spellId + "    _target type = " + _targetType + "   target id = " + _targetId);

        send(message);
    }

    /// <summary>
    /// 副本 : 佣兵死亡
    /// </summary>
    /// <param name="_mertcenLServerId">Mertcen l server identifier.</param>
    public void reqMercenLDeadInInstace(int _mertcenLServerId)
    {
        HKDebug.LogBlue("To服务器：佣兵死亡");

        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101214);
        message.add(101214);
        message.add(_mertcenLServerId);
        send(message);
    }

    /// <summary>
    /// 技能升级
    /// </summary>
    /// <param name="_killId">Kill identifier.</param>
    public void SkillUpgrade(int _killId)
    {
        // Skill id narrowed to a short.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(100303);
        message.add(100303);
        message.add((short)_killId);
        send(message);
    }

    /// <summary>
    /// 技能快捷键设置
    /// </summary>
    /// <param name="_killId">Kill identifier.</param>
    /// <param name="_keyIndex">Key index.</param>
    public void SkillKeyChange(int _killId, int _keyIndex)
    {
        // Skill id as a short, then the key slot as a byte.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(100308);
        message.add(100308);
        message.add((short)_killId);
        message.add((byte)_keyIndex);
        send(message);
    }

    /// <summary>
    /// 卡片镶嵌
    /// </summary>
    /// <param name="_spellId">卡片ID.</param>
    /// <param name="_runeId">符文ID.</param>
    public void SpellINLayRune(int _spellId, int _runeId)
    {
        // Spell id as a full int and rune id as a short. SpellRemoveRune writes the spell id as a
        // short instead.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(100324);
        message.add(100324);
        message.add(_spellId);
        message.add((short)_runeId);
        send(message);
    }

    /// <summary>
    /// 卡片镶嵌 卸载
    /// </summary>
    /// <param name="_spellId">卡片ID.</param>
    /// <param name="_runeId">符文ID.</param>
    public void SpellRemoveRune(int _spellId, int _runeId, int _keyIndex)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(100325);
        message.add(100325);
        message.add((short)_spellId);
        message.add((short)_runeId);
        send(message);
    }

    /// <summary>
    /// 被动技能升级
    /// </summary>
    /// <param name="_id">Identifier.</param>
    public void PassiveUpgrade(int _id)
    {
        // Passive skill id narrowed to a short.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(100313);
        message.add(100313);
        message.add((short)_id);
        send(message);
    }

    /// <summary>
    /// 社交 : 请求列表信息 按照tab类型
    /// </summary>
    /// <param name="_tab">Tab.</param>
    public void ReqFriendsListDataByTab(byte _tab)
    {
        // Social tab selector as a byte.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(103701);
        message.add(103701);
        message.add(_tab);
        send(message);
    }

    /// <summary>
    /// 友情列表 : 通过名称添加好友
    /// </summary>
    /// <param name="playerNameList">Player name list.</param>
    public void ReqMakingFriendByName(List<string> playerNameList)
    {
        // Command 103702 covers both ways of adding friends. Mode byte 1 means the entries are
        // name strings; ReqMakingFriendByID sends mode 0 with int ids. A count byte comes before
        // the entries, so a batch tops out at 255.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(103702);
        message.add(103702);
        message.add((byte) 1);
        message.add((byte) playerNameList.Count);
        for (int index = 0; index < playerNameList.Count; index++)
        {
            message.add(playerNameList[index]);
        }

        send(message);
    }

    /// <summary>
    /// 友情列表 : 通过ID添加好友
    /// </summary>
    /// <param name="playerIdList">Player identifier list.</param>
    public void ReqMakingFriendByID(List<int> playerIdList)
    {
        // Mode 0 marks the entries as int ids under the same command as the name variant.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(103702);
        message.add(103702);
        message.add((byte) 0);
        message.add((byte) playerIdList.Count);
        for (int index = 0; index < playerIdList.Count; index++)
        {
            message.add(playerIdList[index]);
        }

        send(message);
    }

    /// <summary>
    /// 好友请求处理
    /// </summary>
    /// <param name="_result">Result.</param>
    /// <param name="playerIdList">Player identifier list.</param>
    public void ReqMakingFriendHandler(byte _result, List<int> playerIdList)
    {
        // Result byte, then the count byte and each player id as an int.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(103703);
        message.add(103703);
        message.add(_result);
        message.add((byte) playerIdList.Count);
        for (int index = 0; index < playerIdList.Count; index++)
        {
            message.add(playerIdList[index]);
        }

        send(message);
    }

    /// <summary>
    /// 设置黑名单 : 通过好友ID
    /// </summary>
    /// <param name="playerIdList">Player identifier list.</param>
    public void ReqForbiddenById(List<int> playerIdList)
    {
        // Mode 0 with int ids; ReqForbiddenByName sends mode 1 with names under the same 103704.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(103704);
        message.add(103704);
        message.add((byte) 0);
        message.add((byte) playerIdList.Count);
        for (int index = 0; index < playerIdList.Count; index++)
        {
            message.add(playerIdList[index]);
        }

        send(message);
    }

    /// <summary>
    /// 设置黑名单 : 通过名称
    /// </summary>
    /// <param name="playerNameList">Player name list.</param>
    public void ReqForbiddenByName(List<string> playerNameList)
    {
        // Mode 1 with name strings, mirroring the id variant above.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(103704);
        message.add(103704);
        message.add((byte) 1);
        message.add((byte) playerNameList.Count);
        for (int index = 0; index < playerNameList.Count; index++)
        {
            message.add(playerNameList[index]);
        }

        send(message);
    }

    /// <summary>
    /// 删除好友 : 通过ID
    /// </summary>
    /// <param name="playerIdList">Player identifier list.</param>
    public void ReqDeleteFriendById(List<int> playerIdList)
    {
        // Deletion uses the same 0 = ids, 1 = names mode byte as adding and blacklisting, under
        // 103705.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(103705);
        message.add(103705);
        message.add((byte) 0);
        message.add((byte) playerIdList.Count);
        for (int index = 0; index < playerIdList.Count; index++)
        {
            message.add(playerIdList[index]);
        }

        send(message);
    }

    /// <summary>
    /// 删除好友 : 通过名称
    /// </summary>
    /// <param name="playerNameList">Player name list.</param>
    public void ReqDeleteFriendByName(List<string> playerNameList)
    {
        // Mode 1 with name strings under 103705.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(103705);
        message.add(103705);
        message.add((byte) 1);
        message.add((byte) playerNameList.Count);
        for (int index = 0; index < playerNameList.Count; index++)
        {
            message.add(playerNameList[index]);
        }

        send(message);
    }

    /// <summary>
    /// 设置黑名单--删除
    /// </summary>
    /// <param name="playerID">Player I.</param>
    public void ReqDeleteForbiddenById(int playerID)
    {
        // Removes one player from the blacklist by id; this is not the batch layout used for
        // adding.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(103710);
        message.add(103710);
        message.add(playerID);
        send(message);
    }

    /// <summary>
    /// 友情点--领取
    /// </summary>
    public void ReqFriendsListGetSp()
    {
        // Collecting friendship points sends no payload; giving them (103706) sends a player id.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(103707);
        message.add(103707);

        send(message);
    }

    /// <summary>
    /// 友情点--赠送
    /// </summary>
    /// <param name="playerID">Player I.</param>
    public void ReqGiveSpById(int playerID)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(103706);
        message.add(103706);
        message.add(playerID);

        send(message);
    }

    /// <summary>
    /// 请求自动添加好友列表
    /// </summary>
    public void ReqAutoMakingFriendList()
    {
        // Auto-add list request, command 103709, with no payload.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(103709);
        message.add(103709);

        send(message);
    }




    //读取邮件
    public void ReadEmail(int _id)
    {
        // Mail id written as a full int.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(100702);
        message.add(100702);
        message.add(_id);

        send(message);
    }

    /// <summary>
    /// 请求一键读取邮件
    /// </summary>
    public void ReadAllEmail()
    {
        // Read-all and clear-all mail requests carry nothing beyond their commands.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(100705);
        message.add(100705);
        send(message);
    }

    /// <summary>
    /// 请求一键清空邮件
    /// </summary>
    public void ClearAllEmail()
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(100706);
        message.add(100706);
        send(message);
    }

    /// <summary>
    /// 发送聊天消息包
    /// </summary>
    /// <param name="chatChannel">聊天频道类型</param>
    /// <param name="receiveId">私聊的时候接收人Id 其他频道类型填 -1 即可</param>
    /// <param name="chatType">消息类型 1=》文本聊天 2=》物品数据聊天</param>
    /// <param name="content">消息内容 目前客户端约定如下:文本聊天(String)，物品数据聊天（short ->交易聊天不生成Id，使用背包真实Id）</param>
    public void SendChatMessage(HKSocialDefine.ChatChannel chatChannel, int receiveId, HKSocialDefine.ChatType chatType, object content)
    {
        // Layout: channel byte, an optional receiver id, the chat type byte, then content that
        // depends on the type.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101011);
        message.add(101011);
        message.add((byte)chatChannel);
        // The receiver id is written only for the Private channel. On any other channel receiveId
        // is ignored, and the chat type byte follows the channel directly.
        if (chatChannel == HKSocialDefine.ChatChannel.Private)
            message.add(receiveId);
        message.add((byte)chatType);
        switch (chatType)
        {
            case HKSocialDefine.ChatType.NormalChat:
                message.add((string)content);
                break;
            case HKSocialDefine.ChatType.ItemData:
                // content is unboxed straight to short, so it must hold a boxed short; a boxed int
                // such as 5 throws InvalidCastException. TeamInvite, and any chat type not listed
                // here, add no content field.
                message.add((short)content);
                break;
            case HKSocialDefine.ChatType.TeamInvite:
                break;
        }

        send(message);

    }

    //添加联系人
    public void AddLinkMan(int _id)
    {
        // Adding a contact (101006) and deleting one (101004) each send only the contact id as an
        // int.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101006);
        message.add(101006);
        message.add(_id);
        send(message);
    }

    //删除联系人
    public void DeleteLinkMan(int _id)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101004);
        message.add(101004);
        message.add(_id);
        send(message);

    }

    /// <summary>
    /// 副本中退出到城游 --在副本中请求回城
    /// </summary>
    /// <param name="enterInstancePos">Enter instance position.</param>
    /// <param name="_winType"></param>
    public void reqinstanceGoCity(Vector3 enterInstancePos, HKUIDefine.WindowType _winType)
    {
        // Position as three floats, then the window type enum as an int.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101105);
        message.add(101105);

        message.add(enterInstancePos.x);
        message.add(enterInstancePos.y);
        message.add(enterInstancePos.z);
        // The components are turned into strings only for the log line; the message already holds
        // the float values.
        string xStr = enterInstancePos.x + string.Empty;
        string yStr = enterInstancePos.y + string.Empty;
        string zStr = enterInstancePos.z + string.Empty;
        HKDebug.Log(string.Format("101105:{0}", xStr + "==" + yStr + "=" + zStr));

        message.add((int) _winType);

        send(message);
    }

    //副本中结算界面 重新战斗
    public void reqInstanceTryAgain()
    {
        // Retry-from-settlement request, command 101108, with no payload.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101108);
        message.add(101108);
        send(message);
    }

    //副本中的复活
    public void reqInstanceReBorn(int deadSpriteId = 0)
    {
        // deadSpriteId defaults to 0 when the caller passes nothing. It goes out as a full int.
        HKDebug.Log("101109请求复活");
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101109);
        message.add(101109);
        message.add(deadSpriteId);
        send(message);
    }



    /// <summary>
    /// 请求扫荡摩利神殿
    /// </summary>
    /// <param name="_instanceId">当前副本ID数据库表里的索引自增ID</param>
    /// <param name="_instanceConfigId">当前副本关卡配置ID(InstanceID_LayerID数据库中的配置ID)</param>
    public void QuickAttackOfMoRi(int _instanceId, int _instanceConfigId)
    {
        // Both ids narrowed to shorts, as in reqInstanceEnter.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101114);
        message.add(101114);
        message.add((short)_instanceId);
        message.add((short)_instanceConfigId);
        send(message);
    }

    /// <summary>
    /// 请求转生切换元素
    /// </summary>
    /// <param name="element">Element.要切换的元素ID--大于0有效</param>
    public void ReqChangeElement(byte element)
    {
        // Element id as a byte.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(100605);
        message.add(100605);
        message.add(element);
        send(message);
    }


    /// <summary>
    /// 请求查看其他玩家信息
    /// </summary>
    /// <param name="heroId"></param>
    /// <param name="showType"></param>
    public void reqOtherHeroInfoData(int heroId, int showType = 0)
    {
        // Hero id as an int, then showType as a byte, which defaults to 0.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101900);
        message.add(101900);
        message.add(heroId);
        message.add((byte)showType);
        send(message);
    }

    /// <summary>
    /// 请求点赞
    /// </summary>
    /// <param name="heroId"></param>
    public void reqOtherHeroInfoVibrate(int heroId)
    {
        // Like request: only the target hero id.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101901);
        message.add(101901);
        message.add(heroId);
        send(message);
    }


    //请求转生提升Type 1.物理2.血量3.魔法
    public void reqTurnedUpgrade(HKSpriteDefine.HKPlayerState _hkHeroState, bool _isAuto = false)
    {
        // Sent only while connected. The state enum goes out as a byte and the auto flag as 1 or 0
        // through boolTobyte.
        if (HKNetManager.GetInstance().getConnectState())
        {
            HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(105002);
            message.add(105002);
            message.add((byte)_hkHeroState);
            message.add(boolTobyte(_isAuto));
            HKDebug.LogOrange("发送了:" + 105002);
            send(message);
        }
    }

    //请求技能转生升级 spellID传0代表清空技能
    public void reqTurnedSpellUpgrade(int _spellID)
    {
        // Connection-guarded like reqTurnedUpgrade. The spell id is a full int.
        if (HKNetManager.GetInstance().getConnectState())
        {
            HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(105005);
            message.add(105005);
            message.add(_spellID);
            send(message);
        }
    }

    //选择转生栏位 
    public void reqSetSateColumn(HKSpriteDefine.HKPlayerState _hkHeroState, byte _columnIndex)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(105003);
        message.add(105003);
        // The pre-increment sends the column one-based: index 0 goes out as 1, index 2 as 3. The
        // byte wraps, so 255 would go out as 0. The column comes before the state byte, the
        // reverse of the parameter order.
        message.add(++_columnIndex);
        message.add((byte)_hkHeroState);
        send(message);
    }


    /// <summary>
    /// 接取任务
    /// </summary>
    public void TaskAccept(int _id)
    {
        HKDebug.LogOrange("接取任务 = " + _id);
        // Task ids are narrowed to short here and in the progress and finish submits.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(100803);
        message.add(100803);
        message.add((short)_id);
        send(message);
    }

    /// <summary>
    /// 任务进度提交
    /// </summary>
    public void TaskProgressSubmit(int _id)
    {
        HKDebug.LogOrange("任务进度提交 = " + _id);
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(100804);
        message.add(100804);
        message.add((short)_id);
        send(message);
    }

    /// <summary>
    /// 任务完成提交
    /// </summary>
    /// <param name="_id">任务id型.</param>
    public void TaskFinishSubmit(int _id)
    {
        HKDebug.LogOrange("任务完成提交 = " + _id);
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(100805);
        message.add(100805);
        message.add((short)_id);
        send(message);
    }

    /// <summary>
    /// 领取日常任务奖品
    /// </summary>
    /// <param name="_taskID">日常任务TabelID.</param>
    public void reqGetTaskDailyReward(int _taskID)
    {
        HKDebug.LogOrange("请求领取 日常任务奖励  = " + _taskID);
        // Daily task id narrowed to a short.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(100825);
        message.add(100825);
        message.add((short)_taskID);
        send(message);
    }



    /// <summary>
    /// 领取引导任务进度奖励
    /// </summary>
    /// <param name="_taskGuideId">引导任务id.</param>
    public void TaskGuideGetReward(int _taskGuideId)
    {
        HKDebug.LogOrange("请求领取 引导任务奖励  = " + _taskGuideId);
        // Guide task id goes out as a full int, unlike the short ids used by the other task
        // requests.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(100832);
        message.add(100832);
        message.add(_taskGuideId);
        send(message);
    }

    /// <summary>
    /// 领取统一活动奖励(目标任务)
    /// </summary>
    public void TaskTargetGetReward()
    {
        // Target-task reward claim, command 100852, with no payload.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(100852);
        message.add(100852);
        send(message);
    }

    /// <summary>
    /// 领取活力奖励
    /// </summary>
    /// <param name="_boxRewardId"></param>
    public void LiveNessGetReward(int _boxRewardId)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(100843);
        message.add(100843);
        // Box reward id narrowed to a byte.
        message.add((byte)_boxRewardId);
        send(message);
    }

    /// <summary>
    /// 请求领取 活动/福利 奖励
    /// </summary>
    public void ReqGetActivityReward(int _id)
    {
        HKDebug.LogOrange("请求领取 活动奖励  = " + _id);
        // Activity id as a full int.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(103302);
        message.add(103302);
        message.add(_id);
        send(message);
    }

    /// <summary>
    /// 请求福利/活动单个页签数据
    /// </summary>
    public void ReqActivitySingleTabData(byte _welfareId)
    {
        HKDebug.LogOrange("请求福利/活动数据  = " + _welfareId);
        // Welfare tab id as a byte.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(103303);
        message.add(103303);
        message.add(_welfareId);
        send(message);
    }


    /// <summary>
    /// 请求购买成长基金
    /// </summary>
    public void ReqBuyGrowupFund(byte id)
    {
        HKDebug.LogOrange("请求 购买成长基金.  = " + id);
        // Fund id as a byte.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(103601);
        message.add(103601);
        message.add(id);
        send(message);
    }

    /// <summary>
    /// 活动测试请求更新进度
    /// </summary>
    public void ReqActivityProgressUpdate(int _id, byte _progress)
    {
        HKDebug.LogOrange("请求 更新活动进度.  = " + _id + "_" + _progress);
        // Activity id as an int, then the progress byte.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(103305);
        message.add(103305);
        message.add(_id);
        message.add(_progress);
        send(message);
    }

    #region 佣兵接口

    /// <summary>
    /// 佣兵 : 自动登记
    /// </summary>
    public void MercenEnlist()
    {
        // Auto-enlist request, command 101201, with no payload.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101201);
        message.add(101201);
        send(message);
    }

    /// <summary>
    /// 佣兵 : 佣兵升级
    /// </summary>
    /// <param name="_instensityId">Mercen identifier.佣兵ID</param>
    /// <param name="_list">消耗的佣兵和材料.</param>
    public void MercenIntensity(int _instensityId, List<HKMercenAndItemModel> _list)
    {
        // The log line reads _list.Count before the message is built, so a null list throws here.
        HKDebug.Log("佣兵升级 被升级 id = " + _instensityId + " 消耗佣兵数量 count= " + _list.Count);
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101202);
        message.add(101202);
        message.add(_instensityId);
        // Count byte, then for each entry a type byte followed by the mercen's base-data id for
        // mercen entries or the item id for item entries. An entry of any other type adds only its
        // type byte. MercenUpdatePreview uses the identical layout.
        message.add((byte) _list.Count);
        {
            var count = _list.Count;
            var i = 0;
            for (; i < count; i++)
            {
                var vo = _list[i];
                message.add((byte) vo.type);
                if (vo.type == HKMercenAndItemModel.recruityType.mercen)
                {
                    message.add(vo.mercenBaseData.id);
                }
                else if (vo.type == HKMercenAndItemModel.recruityType.item)
                {
                    message.add(vo.itemId);
                }
            }
        }
        send(message);
    }

    /// <summary>
    /// 佣兵 : 佣兵升资质
    /// </summary>
    /// <param name="_mercenId">佣兵ID.</param>
    /// <param name="_tempList">佣兵的id合集合最大是6.</param>
    public void MercenUpdateQuality(int _mercenId, List<int> _tempList)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101203);
        message.add(101203);
        message.add(_mercenId);
        // Target mercen id, a count byte, then each consumed mercen id as an int.
        message.add((byte) _tempList.Count);
        for (int index = 0; index < _tempList.Count; index++)
        {
            message.add(_tempList[index]);
        }

        send(message);
    }

    /// <summary>
    /// 佣兵 : 佣兵升级技能
    /// </summary>
    /// <param name="_mercenllId">佣兵ID.</param>
    /// <param name="_spellId">技能ID.</param>
    public void MercenUpdateSpell(int _mercenllId, int _spellId)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101204);
        message.add(101204);
        // Mercen id and spell id, both full ints.
        message.add(_mercenllId);
        message.add(_spellId);
        send(message);
    }

    /// <summary>
    /// 佣兵 : 佣兵升级光环
    /// </summary>
    /// <param name="_mercenId">佣兵ID.</param>
    public void MerceHaloUpdate(int _mercenId)
    {
        HKDebug.Log("光环升级 id " + _mercenId);

        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101205);
        message.add(101205);
        // Halo upgrade sends only the mercen id.
        message.add(_mercenId);
        send(message);
    }

    /// <summary>
    /// 佣兵 : 佣兵调整站位
    /// </summary>
    /// <param name="_mercenId">佣兵ID.</param>
    /// <param name="_index">位置.</param>
    public void MercenIndex(int _mercenId, int _index)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101206);
        message.add(101206);
        message.add(_mercenId);
        // Mercen id, then the formation slot narrowed to a byte.
        message.add((byte) _index);
        send(message);
    }

    /// <summary>
    /// 佣兵 : 请求购买列表格子
    /// </summary>
    public void MercenBuyPostion()
    {
        // Slot purchase request, command 101215, with no payload.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101215);
        message.add(101215);
        send(message);
    }

    /// <summary>
    /// 佣兵 : 请求预览升级 
    /// </summary>
    /// <param name="updateId">Update identifier.</param>
    /// <param name="_list">List.</param>
    public void MercenUpdatePreview(int updateId, List<HKMercenAndItemModel> _list)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101210);
        message.add(101210);
        message.add(updateId);
        // Same per-entry layout as MercenIntensity, so the server reads the preview and the real
        // upgrade alike.
        message.add((byte) _list.Count);
        {
            var count = _list.Count;
            var i = 0;
            for (; i < count; i++)
            {
                var vo = _list[i];
                message.add((byte) vo.type);
                if (vo.type == HKMercenAndItemModel.recruityType.mercen)
                {
                    message.add(vo.mercenBaseData.id);
                }
                else if (vo.type == HKMercenAndItemModel.recruityType.item)
                {
                    message.add(vo.itemId);
                }
            }
        }
        send(message);
    }


    /// <summary>
    /// 佣兵 : 请求佣兵英灵体兑换
    /// </summary>
    public void MercenStoneExchange(int _mercenStoneId, int _index,int _num)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101211);
        message.add(101211);

        // Stone id as an int, index as a short, amount as a byte.
        message.add(_mercenStoneId);
        message.add((short)_index);
        message.add((byte)_num);

        send(message);
    }

    /// <summary>
    /// Recruit window request, command 101212, with no payload.
    /// </summary>
    public void OpenMercenRecruitWindow()
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101212);
        message.add(101212);
        
        send(message);
    }

    /// <summary>
    /// 佣兵 : 请求神圣召唤
    /// </summary>
    public void MercenShenShengRecruit()
    {
        // Single and ten-pull recruits differ only by command: 101208 and 101216.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101208);
        message.add(101208);
        
        send(message);
    }

    /// <summary>
    /// 佣兵 : 请求10连神圣召唤
    /// </summary>
    public void MercenShenShengTenRecruit()
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101216);
        message.add(101216);
        
        send(message);
    }

    /// <summary>
    /// Sends only the mercen id under 101220.
    /// </summary>
    public void MercenChangeUnread(int _mercenId)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101220);
        message.add(101220);
        message.add(_mercenId);
        send(message);
    }

    /// <summary>
    /// 佣兵 : 佣兵共鸣等级提升
    /// </summary>
    /// <param name="_mercenId">佣兵ID.</param>
    /// <param name="_item_id">专精ID.</param>
    /// <param name="_num">专精消耗数量.</param>
    public void MercenResonanceUpLevel(int _mercenId, int _item_id, int _num)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101250);
        message.add(101250);
        // Mercen id and item id as ints, consumed amount as a byte.
        message.add(_mercenId);
        message.add(_item_id);
        message.add((byte)_num);
        send(message);
    }

    /// <summary>
    /// 佣兵 : 领取佣兵光环奖励
    /// </summary>
    /// <param name="_mercenId">佣兵ID.</param>
    public void MercenGetHalo(int _mercenId, int _index)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101217);
        message.add(101217);
        // Mercen id as an int, halo index as a short.
        message.add(_mercenId);
        message.add((short)_index);
        send(message);
    }

    /// <summary>
    /// 佣兵 : 佣兵忠诚度提升
    /// </summary>
    /// <param name="_mercenId">佣兵ID.</param>
    public void MercenLoyalty(int _mercenId, int _index)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101218);
        message.add(101218);
        // Mercen id as an int, index as a short, the same shape as MercenGetHalo under 101218.
        message.add(_mercenId);
        message.add((short)_index);
        send(message);
    }

    /// <summary>
    /// 佣兵 : 佣兵升级技能
    /// </summary>
    /// <param name="_mercenId">佣兵ID.</param>
    /// <param name="_index">技能升级槽.</param>
    /// <param name="_skillId">技能遗失槽.</param>
    public void MercenReel(int _mercenId, int _index, int _skillId)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101219);
        message.add(101219);
        // Mercen id, then slot index and skill id, both narrowed to shorts.
        message.add(_mercenId);
        message.add((short)_index);
        message.add((short)_skillId);
        send(message);
    }

    #endregion

    /// <summary>
    /// 合魂
    /// </summary>
    /// <param name="_itemId"></param>
    public void MercenHunHeCheng(int _itemId)
    {
        // Item id as a full int under 103802.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(103802);
        message.add(103802);
        message.add(_itemId);
        send(message);
    }

    #region 地牢接口

    /// <summary>
    /// 地牢 : 启动解锁
    /// </summary>
    public void DungeonUnlock()
    {
        // Dungeon unlock and upgrade carry nothing beyond their commands.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101221);
        message.add(101221);
        send(message);
    }

    /// <summary>
    /// 地牢 : 地牢升级
    /// </summary>
    public void DungeonUpgrade()
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101222);
        message.add(101222);
        send(message);
    }

    /// <summary>
    /// 地牢 : 发起收藏
    /// </summary>
    /// <param name="_modelType">模块类型.</param>
    /// <param name="_modelId">模块ID.</param>
    public void DungeonGatherByModel(int _modelType, int _modelId)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101223);
        message.add(101223);

        // Model type byte, then the model id as an int.
        message.add((byte) _modelType);
        message.add(_modelId);

        send(message);
    }

    /// <summary>
    /// 地牢 : 地牢部署
    /// </summary>
    /// <param name="_roomId">指定收藏房间ID.</param>
    /// <param name="_modelType">模块类型</param>
    /// <param name="_modelId">模块ID</param>
    /// <param name="_indexH">横排Index.</param>
    /// <param name="_indexV">竖排Index.</param>
    public void DungeonDeploy(int _roomId, int _modelType, int _modelId, int _indexH, int _indexV)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101237);
        message.add(101237);

        // Wire order is type, room, horizontal and vertical indices, then the model. The room is
        // cut to a byte and the indices to shorts. Type 0 sends the model id as an int, type 1 as
        // a byte, and any other type sends no model field.
        message.add((byte) _modelType);
        message.add((byte) _roomId);
        message.add((short) _indexH);
        message.add((short) _indexV);

        if (_modelType == 0) //[部署佣兵 =》 佣兵ID]
        {
            message.add(_modelId);
        }
        else if (_modelType == 1) //[部署魔物 =》 魔物Index]
        {
            message.add((byte) _modelId);
        }

        send(message);
    }

    /// <summary>
    /// 地牢 : 根据房间ID收集
    /// </summary>
    /// <param name="_roomId">Room identifier.房间ID</param>
    public void DungeonGatherByRoomId(int _roomId)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101240);
        message.add(101240);
        // Room id narrowed to a byte.
        message.add((byte) _roomId);


        send(message);
    }

    /// <summary>
    /// 地牢 : 收集所有的房间模块
    /// </summary>
    public void DungeonGatherAllOfRoom()
    {
        // Gather-all request, command 101241, with no payload.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101241);
        message.add(101241);

        send(message);
    }

    /// <summary>
    /// 地牢 : 模块留言
    /// </summary>
    /// <param name="_enemyId">(自己的话传0)敌人ID .</param>
    /// <param name="_id">类型ID 敌人ID代表魔物  留言类型ID代表留言ID.</param>
    /// <param name="_messageId">不需要填0 需要填具体留言.</param>
    public void DungeonMessage(int _enemyId, int _id, int _messageId)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101242);
        message.add(101242);
        message.add(_enemyId); //敌人Id
        message.add(_id); //敌人为魔塔时此处为敌人Id(数据库)
        message.add((byte) _messageId); // 0 为敌人

        send(message);
    }

    /// <summary>
    /// 地牢 : 获取排行榜表
    /// </summary>
    public void DungeonScoreList()
    {
        // Score list and diamond surprise requests carry no payload.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101244);
        message.add(101244);
        send(message);
    }

    /// <summary>
    /// 地牢 : 钻石惊喜
    /// </summary>
    public void DungeonDiamondSurprise()
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101245);
        message.add(101245);
        send(message);
    }

    public void reqDiamondBuy(byte type)
    {
        // reqDiamondBuy and reqBuyShiLianTimes share command 100606. The trial-times request is
        // the type byte 2 case of the same message.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(100606);
        message.add(100606);
        message.add(type);
        send(message);
    }

    public void reqBuyShiLianTimes()
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(100606);
        message.add(100606);
		message.add((byte)2);
        send(message);
    }
    
    /// <summary>
    /// 地牢 : 移除模块
    /// </summary>
    /// <param name="_modelType">Model type.</param>
    /// <param name="_modelId">Model identifier.</param>
    public void DungeonRemoveModel(int _modelType, int _modelId)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101238);
        message.add(101238);
        // Model type byte, then the model id as an int.
        message.add((byte) _modelType);
        message.add(_modelId);

        send(message);
    }

    /// <summary>
    /// 地牢 : 移动模块
    /// </summary>
    public void DungeonMoveModel(int _modelType, int _modelId, int _indexH, int _indexV)
    {
        HKDebug.LogMagenta("提交移动：现 = " + _indexH + "" + _indexV);
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101229);
        message.add(101229);
        // Type, the two indices as shorts, then the model id last. DungeonDeploy puts its room
        // byte between type and indices; this message has no room field.
        message.add((byte) _modelType);
        message.add((short) _indexH);
        message.add((short) _indexV);
        message.add(_modelId);

        send(message);
    }

    /// <summary>
    /// 地牢 : 攻击
    /// </summary>
    /// <param name="_playerId">玩家ID.</param>
    /// <param name="_attackType">攻击类型.</param>
    public void DungeonAttack(int _playerId, int _attackType)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101225);
        message.add(101225);
        // Player id as an int, attack type as a byte.
        message.add(_playerId);
        message.add((byte) _attackType);

        send(message);
    }

    /// <summary>
    /// 地牢 : 战斗匹配数据
    /// </summary>
    public void DungeonMatchEnemy()
    {
        // Match request, command 101228, with no payload.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101228);
        message.add(101228);
        send(message);
    }

    /// <summary>
    /// 地牢 : 击杀模块
    /// </summary>
    /// <param name="_modelType">模块类型.</param>
    /// <param name="_modelId">模块ID(避免通信拉取)</param>
    public void DungeonKillModel(int _modelType, int _modelId)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101227);
        message.add(101227);
        // Killed model's type byte, then its id.
        message.add((byte) _modelType);
        message.add(_modelId);

        send(message);
    }

    /// <summary>
    /// 地牢 : 战斗结算
    /// </summary>
    /// <param name="_battleResult">0 = 平 1 =赢  2 = 败.</param>
    public void DungeonAttackAward(int _battleResult)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101226);
        message.add(101226);
        // Battle result narrowed to a byte.
        message.add((byte) _battleResult);

        send(message);
    }

    /// <summary>
    /// 地牢 : 请求战报数据
    /// </summary>
    public void DungeonBattleData()
    {
        // Battle report request, command 101230, with no payload.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101230);
        message.add(101230);
        send(message);
    }

    /// <summary>
    /// 地牢 :  请求产出地牢等级
    /// </summary>
    /// <param name="_dungeonLevel">地牢等级 (1,2,3,4).</param>
    public void DungeonOutputSort(int _dungeonLevel)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101231);
        message.add(101231);
        // Dungeon level as a byte.
        message.add((byte) _dungeonLevel);
        send(message);
    }

    /// <summary>
    /// 地牢 : 通过玩家名搜索
    /// </summary>
    /// <param name="_playerName">Player name.玩家名</param>
    public void DungeonSreachByPlayerName(string _playerName)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101235);
        message.add(101235);
        // Player name string as the only field.
        message.add(_playerName);

        send(message);
    }

    #endregion


    /// <summary>
    /// 活动 : CDK 点击发送
    /// </summary>
    public void SendCDK(string _cdk)
    {
        // Null or empty codes are dropped without sending. Spaces anywhere are removed, then Trim
        // strips any remaining leading and trailing whitespace such as tabs, so " AB CD\t" becomes
        // "ABCD". A code of only spaces passes the first check and is sent as an empty string.
        if (string.IsNullOrEmpty(_cdk))
        {
            return;
        }
        _cdk = _cdk.Replace(" ", string.Empty);
        _cdk = _cdk.Trim();
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(102101);
        message.add(102101);
        message.add(_cdk);
        send(message);
    }

    


    /// <summary>
    /// 请求副本中攻击伤害
    /// </summary>
    /// <param name="_attackParams"></param>
    public void reqAttackHurtSend(HKAttackParams _attackParams)
    {
        // A null parameter returns before any message is built.
        if (_attackParams == null)
        {
            return;
        }
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(100901);
		message.add(100901);

		//添加伤害类型
		int type = 1;
		// Target type codes: monster 2, mercen 3, player 1, except a hunt-kill robot, which is 4.
		// The as-casts are tried in this order, and a target matching none of them stays 1.
		if (null != (_attackParams.target as HKSpriteMonsterL))
		{
			type = 2;
		}
		else if(null != (_attackParams.target as HKPlayerL))
		{
			if(CommonTools.IsInHuntKill())
			{
				if(HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().GetIsRobot(_attackParams.target.Data.id))
				{
					type = 4;
				}
				else
				{
					type = 1;
				}
			}
			else
			{
				type = 1;
			}
		}
		else if(null != (_attackParams.target as HKMercenL))
		{
			type = 3;
		}
		
		int tempId;
		// The message is sent only when the target's LocalId parses as an int. Otherwise the bean
		// is built and left unsent. The string is parsed a second time for the field, which gives
		// the same value as tempId.
		if (int.TryParse(_attackParams.target.LocalId, out tempId))
		{
			//添加类型 --是否跨服怪物
			message.add((byte)type);
			message.add(int.Parse(_attackParams.target.LocalId));
			message.add(_attackParams.spellL.Data.id);
			HKDebug.Log("100901 skill id = "+_attackParams.spellL.Data.id +"     target tye = "+type+"  target id = "+ _attackParams.target.Data.id);
			send(message);
        }
    }

    /// <summary>
    /// 单屏
    /// 请求副本中攻击伤害延迟发送
    /// </summary>
    /// <param name="_attackParamsDic">攻击参数集合 key spellID ---   list AttackParams</param>
    public void reqAttackHurtDelaySend(Dictionary<int, Dictionary<int, List<HKAttackParams>>> _attackParamsDic,bool _isHero = true)
    {
		// Batches one round of hits. Hero hits go under 100920 and all others under 100921, with
		// identical bodies.
		HKNetCore.HKMessageBean message = null;

		if(_isHero)
		{
			message = HKNetCore.HKMessageBean.Instance(100920);
			message.add(100920);
		}
		else
		{
			message = HKNetCore.HKMessageBean.Instance(100921);
			message.add(100921);
		}

		// The skill count comes from countSentSkills, which uses the same skip rule as the loop
		// below, so this byte matches the number of skill blocks actually written. Each skill
		// block is the skill id as an int, a target count byte, then for each target a type byte,
		// the target id as an int and a hit-count byte.
		message.add ((byte)countSentSkills(_attackParamsDic));

		HKDebug.Log("write skill count = "+_attackParamsDic.Count);

        //添加技能个数
        foreach (KeyValuePair<int, Dictionary<int, List<HKAttackParams>>> pair in _attackParamsDic)
		{
			//没有目标 直接跳过
			if(null == pair.Value || pair.Value.Count <= 0)
			{
				continue;
			}
			HKDebug.Log("skill id = "+pair.Key );
			message.add(pair.Key);

			// The target count comes from countSentTargets, which skips exactly what this inner
			// loop skips: a null first parameter or a parsed id of -1.
			message.add ((byte)countSentTargets(pair.Value));
			HKDebug.Log("write skill id & target count = "+pair.Key+","+pair.Value.Count);

			foreach (KeyValuePair<int, List<HKAttackParams>> paramsPair in pair.Value)
			{
				//每个尸体所释放技能次数
				
				HKAttackParams attackParams = paramsPair.Value[0];
				// Only the first parameter in each target's list decides type and id; the list
				// length becomes the hit count. An empty list throws here and in countSentTargets.
				if(attackParams == null)
					continue;
				//添加伤害类型
				int type = 1;
				if (null != (attackParams.target as HKSpriteMonsterL))
				{
					// Inside a rift, a monster whose data type is 5 is reported with target type
					// 5; every other monster is 2.
					if (CommonTools.IsInRift() && (int)attackParams.target.Data.m_type == 5)
					{
						type = 5;
					}
					else
					{
						type = 2;
					}
				}
				else if(null != (attackParams.target as HKPlayerL))
				{
					if(CommonTools.IsInHuntKill())
					{
						if(HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().GetIsRobot(attackParams.target.Data.id))
						{
							type = 4;
						}
						else
						{
							type = 1;
						}
					}
					else
					{
						type = 1;	
					}

				}
				else if(null != (attackParams.target as HKMercenL))
				{
					type = 3;
				}

				int targetId = -1;
				int.TryParse(attackParams.target.LocalId,out targetId);
				if(-1==targetId)
				{
					continue;
				}
				//添加类型 --补充目标类型
				message.add((byte)type);
				message.add(targetId);

				//写入单秒释放次数
				message.add((byte)paramsPair.Value.Count);

				HKDebug.Log("write sourceType:isHero?"+_isHero+",targetType:"+type+",targetId:"+targetId+",释放技能次数:"+paramsPair.Value.Count);
			}
        }
        // Example: {101: {k: [a, a, a]}, 102: {}} where a's target is a monster with LocalId "7"
        // writes count 1, then 101, 1, type 2, id 7 and hits 3. Skill 102 is left out of both the
        // count and the body.
        send(message);
    }

	/// <summary>
	/// Counts skills whose target map is non-null and non-empty, the exact test the write loops use
	/// to skip a skill. Both the hero/mercen batch and the robot batch use it.
	/// </summary>
	private static int countSentSkills(Dictionary<int, Dictionary<int, List<HKAttackParams>>> skills)
	{
		int count = 0;
		foreach (KeyValuePair<int, Dictionary<int, List<HKAttackParams>>> pair in skills)
		{
			if (null != pair.Value && pair.Value.Count > 0)
				count++;
		}
		return count;
	}

	/// <summary>
	/// Counts targets whose first attack parameter is non-null and whose LocalId does not parse to
	/// -1, matching the inner write loops. A target with an empty list throws
	/// ArgumentOutOfRangeException at Value[0].
	/// </summary>
	private static int countSentTargets(Dictionary<int, List<HKAttackParams>> targets)
	{
		int count = 0;
		foreach (KeyValuePair<int, List<HKAttackParams>> paramsPair in targets)
		{
			HKAttackParams attackParams = paramsPair.Value[0];
			if (attackParams == null)
				continue;
			int targetId = -1;
			int.TryParse(attackParams.target.LocalId, out targetId);
			if (-1 == targetId)
				continue;
			count++;
		}
		return count;
	}

	/// <summary>
	/// 请求副本中攻击伤害
	/// </summary>
	/// <param name="_attackParams"></param>
	public void reqAttack1450HurtSend(HKAttackParams _attackParams,int _skillId,int sourceId)
	{
		// Same command and layout as reqAttackHurtSend, but the type is never derived from the
		// target's class: it is 4 for a hunt-kill robot and 1 otherwise. The skill id comes from
		// _skillId rather than from the spell data, and sourceId appears only in the log.
		if (_attackParams == null)
		{
			return;
		}
		HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(100901);
		message.add(100901);
		
		//添加伤害类型
		int type = 1;
		if(CommonTools.IsInHuntKill())
		{
			if(HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().GetIsRobot(_attackParams.target.Data.id))
			{
				type = 4;
			}
			else
			{
				type = 1;
			}

		}
		
		int tempId;
		// As in reqAttackHurtSend, nothing is sent unless LocalId parses as an int.
		if (int.TryParse(_attackParams.target.LocalId, out tempId))
		{
			//添加类型 --是否跨服怪物
			message.add((byte)type);
			message.add(int.Parse(_attackParams.target.LocalId));
			message.add(_skillId);
			HKDebug.Log("100901 sourceId"+ sourceId +" skill id = "+_attackParams.spellL.Data.id +"     target tye = "+type+"  target id = "+ _attackParams.target.Data.id);
			send(message);
		}
	}
	
	//请求攻击播放技能
	public void attackPlaySkill(int _spellId, sbyte _targetType, int _targetId, float yAngle)
	{
		// Spell id, target type as an sbyte, target id, then the y angle as a float.
		HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(100902);
		message.add(100902);
		message.add(_spellId);
		message.add(_targetType);
		message.add(_targetId);
		message.add(yAngle);
		HKDebug.Log("100902 = skill id " +_spellId);
		send(message);
	}

	/// <summary>
	/// 确认技能播放结束 -- 用于服务器CD 控制
	/// </summary>
	/// <param name="skillid">技能编号</param>
	public void attackConfirmPlaySkill(int skillid)
	{
		// Skill id as a full int, sent once playback is confirmed.
		HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(100905);
		message.add(100905);
		message.add(skillid);
		HKDebug.Log("100905 = skill id = " + skillid);
		send(message);
	}

	/// <summary>
	/// 副本锁定对战表现资源  【服务器启动ai等执行逻辑】
	/// </summary>
	public void clientReadyenterPvpInstance(int instanceId)
	{
		// Instance id as a full int.
		HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(100904);
		message.add(100904);
		message.add(instanceId);
		send(message);
	}

	/// <summary>
	/// 通知服务器变身状态
	/// </summary>
	/// <param name="state">变身状态</param>
	public void tellServerBianShen(int state)
	{
		// Transformation state as a full int.
		HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(100906);
		message.add(100906);
		message.add(state);
		send(message);
	}

	/// <summary>
	/// 加入 练武场--1v1竞技场
	/// </summary>
	public void joinJingJiChang1V1()
	{
		// Joining the arena, entering the battlefield, the shen fu check, cancelling matching, the
		// data reset and the ranking request carry no payload beyond their commands.
		HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101301);
		message.add(101301);
		send(message);
	}

    /// <summary>
    /// 请求进入战场--对手无返回 -->回到加入练武场界面
    /// </summary>
    public void enterZhanChang()
	{
		HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101303);
		message.add(101303);
		send(message);
    
	}

	/// <summary>
	/// 告诉服务器战斗结果1v1   1 胜利，0 失败，2立即退出
	/// </summary>
	/// <param name="result">战斗结果</param>
	public void tellFightResultJingJiChang1V1(byte result)
	{
		HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101304);
		message.add(101304);
		// The result byte's meaning is set by the callers.
		message.add(result);
        send(message);
    
	}

	/// <summary>
	/// 检查是否可以获得神符
	/// </summary>
	public void checkGetShenFu()
	{
		HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101306);
		message.add(101306);
		send(message);
	}
	
	/// <summary>
	/// 请求取消匹配
	/// </summary>
	public void reqCancelMatching()
	{
		HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101307);
		message.add(101307);
		send(message);
	}

	/// <summary>
	/// 1v1请求重置数据
	/// </summary>
	public void req1v1Data()
	{
		HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101308);
		message.add(101308);
		send(message);
	}

	/// <summary>
	/// 请求排行榜
	/// </summary>
	public void reqRankingListData()
	{
		HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101310);
		message.add(101310);
		send(message);
	}

	/// <summary>
	/// 邀请其他玩家发起战斗
	/// </summary>
	public void InvitaionOtherPlayer(int _id)
	{
		// Invited player id as an int.
		HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101311);
		message.add(101311);
		message.add(_id);
		send(message);
	}

	/// <summary>
	/// 应答其他玩家的战斗邀请
	/// </summary>
	public void InvitationMeResult(int _playerId,byte _resultType)
	{
		HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101312);
		message.add(101312);
		// Inviter id as an int, then the answer byte.
		message.add(_playerId);
		message.add(_resultType);
		send(message);
	}



	/// <summary>
	/// 告诉服务器机器人血量不然给他打死
	/// </summary>
	/// <param name="_heroHpRatio">Hero hp ratio.</param>
	/// <param name="_robotRatio">Robot ratio.</param>
	public void JingJiChangSyncRobotHp(float _heroHpRatio,float _robotRatio)
	{
		HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101313);
		message.add(101313);
		// A random short always leads this message, with no check of the random-seed config. Both
		// ratios are scaled by 10000 and truncated: 0.75 becomes 7500 and 0.33337 becomes 3333.
		message.add(HKRandom.NextShort());
		message.add((int)(_heroHpRatio*10000));
		message.add((int)(_robotRatio*10000));
		send(message);
		HKDebug.Log("告诉服务器血量，我的"+_heroHpRatio+"机器人的:"+_robotRatio,"竞技场");
	}

	/// <summary>
	/// 加入擂台赛
	/// </summary>
	public void joinLeiTaiSai()
	{
		// Arena join and info requests carry no payload.
		HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101321);
		message.add(101321);
		send(message);
	}

	/// <summary>
	/// 请求擂台赛信息 前三才有奖励
	/// </summary>
	public void reqLeiTaiSaiInfo()
	{
		HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101325);
		message.add(101325);
		send(message);
	}

	/// <summary>
	/// 告诉服务器战斗结果1v1   1 胜利，0 失败，2立即退出
	/// </summary>
	/// <param name="result">战斗结果</param>
	public void tellFightResultLeiTaiSai(byte result)
	{
		HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101326);
		message.add(101326);
		// Same result-byte shape as the 1v1 arena report, under 101326.
		message.add(result);
        send(message);
	}

    /// <summary>
    /// 请求王冠赛数据
    /// </summary>
    public void ReqLadderData()
    {
        // Ladder data request, command 102701, with no payload.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(102701);
		message.add(102701);
        send(message);
    }

    /// <summary>
    /// 请求王冠赛布阵
    /// </summary>
    public void ReqEmployeeLayoutSave(List<HKEmployeeVo> mercenVoList, List<HKEmployeeVo> turnedVoList)
    {
        // Two sections, each a count byte followed by pairs. Mercen pairs are a position byte and
        // the mercen id. Turned pairs are a position byte and the turned type byte.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(102703);
		message.add(102703);
        //佣兵站位
        message.add((byte)mercenVoList.Count);
        for (int i = 0; i < mercenVoList.Count; i++)
        {
            message.add((byte)mercenVoList[i].position);
            message.add(mercenVoList[i].mercenData.id);
        }
        //转生布阵数据
        message.add((byte)turnedVoList.Count);
        for (int i = 0; i < turnedVoList.Count; i++)
        {
            message.add((byte)turnedVoList[i].position);
            message.add((byte)turnedVoList[i].turnedData.turned_type);
        }
        send(message);
    }
    /// <summary>
    /// 请求王冠赛自己布阵数据
    /// </summary>
    public void ReqEmployeeLayoutData()
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(102702);
		message.add(102702);
        send(message);
    }

    /// <summary>
    /// 请求王冠赛开始挑战
    /// </summary>
    public void ReqLadderFightStart(int rank)
    {
        // An empty waiting window opens before the challenge is sent; the rank goes out as a full
        // int.
        HKSingletonMonoBehaviour<HKWaittingWindowTools>.GetInstance().openWaittingWindow(string.Empty);
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(102704);
		message.add(102704);
        message.add(rank);
        send(message);
    }

    /// <summary>
    /// 请求王冠赛刷新世俗对手
    /// </summary>
    public void ReqLadderRefresh(byte _page)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(102705);
		message.add(102705);
        // Page number as a byte.
        message.add(_page);
        send(message);
    }

    /// <summary>
    /// 发送战斗结果 0失败1成功2跳过
    /// </summary>
    public void SendLadderFightResult(byte isWin)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(102706);
		message.add(102706);
        // Optional random short under the dev random-seed flag, then the result byte.
        if (HKDevSystemConfig.RandomSeed)
        {
            message.add(HKRandom.NextShort());
        }
        message.add(isWin);
        send(message);
    }

    /// <summary>
    /// 请求战报
    /// </summary>
    public void ReqLadderBattleLog()
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(102707);
		message.add(102707);
        send(message);
    }

    /// <summary>
    /// 客户端做战斗准备
    /// </summary>
    public void ReqLadderBattleReady(int rank)
    {
        // Rank as a full int, the same field as ReqLadderFightStart but without the waiting
        // window.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(102708);
		message.add(102708);
        message.add(rank);
        send(message);
    }

	#region 猎魔战
	/// <summary>
	/// 加入匹配
	/// </summary>
	public void HuntKillJoinMatch()
	{
		// Hunt-kill match, cancel, scene entry, record and ranking requests carry no payload.
		HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101361);
		message.add(101361);

		send(message);
	}

	/// <summary>
	/// 请求取消匹配
	/// </summary>
	public void HuntKillCancelMatch()
	{
		HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101362);
		message.add(101362);
		
		send(message);
	}

	/// <summary>
	///  请求进入场景
	/// </summary>
	public void HuntKillEnterScene()
	{
		HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101363);
		message.add(101363);
		
		send(message);
	}

	/// <summary>
	/// 请求结算
	/// </summary>
	public void HuntKillRoomASettlement(int _type)
	{
		HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101369);
		message.add(101369);
		// Settlement type narrowed to a byte.
		message.add((byte)_type);
		
		send(message);
	}
	/// <summary>
	/// 请求上期记录
	/// </summary>
	public void HuntKillRecord()
	{
		HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101372);
		message.add(101372);
		
		send(message);
	}
	/// <summary>
	/// 请求我的排名
	/// </summary>
	public void HuntKillMyRanking()
	{
		HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101373);
		message.add(101373);
		
		send(message);
	}

	/// <summary>
	/// 获得神符，服装
	/// </summary>
	public void HuntKillGetShenfu(int _buffType,int _getSpriteId)
	{
		// Buff kind byte, then the id of the sprite that picked it up.
		HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101378);
		message.add(101378);
		message.add((byte)_buffType); // 0 神符 ，1 服装
		message.add(_getSpriteId);
		
		send(message);
	}

	#endregion
	
	//通知服务器雇佣某个雇佣兵
	public void ShilianSetMercen(int _mercenId,int _index)
	{
		HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101501);
		message.add(101501);
		// The slot index byte comes before the mercen id, the reverse of the parameter order.
		message.add((byte)_index);
		message.add(_mercenId);
		
		send(message);
	}


    /// <summary>
    /// 进入神谕战场
    /// </summary>
    public void enterShiLianZhiDi(int id)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101502);
        message.add(101502);
        // Battlefield id narrowed to a byte.
        message.add((byte)id);
        send(message);
    }

	/// <summary>
	/// 小怪被秒 --自爆
	/// </summary>
	public void smallMonsterZiBao(int monsterId,int monsterLevel)
	{
		HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101503);
		message.add(101503);
		// Monster id as an int, level narrowed to a short.
		message.add(monsterId);
		message.add((short)monsterLevel);
		
		send(message);
	}

	/// <summary>
	///  跳组
	/// </summary>
	public void ShiLianSkipGroup(int _skipType)
	{
		HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101504);
		message.add(101504);
		// Skip type as a byte.
		message.add((byte)_skipType);
		
		send(message);
	}

	/// <summary>
	///  通知服务器当前的佣兵数据
	/// </summary>
	public void sendShiLianAddMonster(List<HKShiLianMercenPowerInfo> _list)
	{
		// Optional random short, then a count byte, then for each mercen its id, attack and
		// critical, the critical multiple cast to int, and the attack speed cast to byte. Lists
		// longer than 255 do not fit the count byte.
		int count = _list.Count;

		HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101505);
		message.add(101505);

		if (HKDevSystemConfig.RandomSeed)
		{
			message.add(HKRandom.NextShort());
		}

		message.add((byte)count);
		for(int i = 0 ;i<count;i++)
		{
			HKShiLianMercenPowerInfo info = _list[i];
			message.add(info.id);
			message.add(info.attack);
			message.add(info.critical);
			message.add((int)info.critical_multiple);
			message.add((byte)info.attack_speed);
		}

		send(message);
	}


	/// <summary>
	///神谕战场  -- 引导副本 -- 压测
	/// </summary>
	public void sendMessageMarkIsFinish(int id)
	{
		// Id as a full int under 100833.
		HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance (100833);
		message.add (100833);
		message.add (id);
		send (message);
    }
    

	/// <summary>
	/// 佣兵副本专用 ：发送奖励给服务器
	/// </summary>
	public void sendBattleAward(int _type = 0)
	{
		// Reads the pass time and drops from the shared play data. After the optional random short
		// it writes a type byte, the pass time times 1000 as a long (12.3456 gives 12345), the
		// drop count as a full int, and each drop's id and number. reqInsatanceLeave sends its
		// drop count as a byte instead.
		GuanQiaPlayData data = HKGuanQiaPlay.Instance.data;

		HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101508);
		message.add(101508);

		
		if (HKDevSystemConfig.RandomSeed)
		{
			message.add(HKRandom.NextShort());
		}
		message.add((byte)_type); //大哥结算
		message.add((long)(data.PassTime * 1000));  //通过时间
		message.add(data.PickUpDraops.Count); //捡到道具个数

        foreach (Item item in data.PickUpDraops)
        {
            message.add(item.id);
            message.add(item.num);
        }

		send(message);
	}


	/// <summary>
	///用于通知服务器的技能情况--玩家技能
	/// </summary>
	public void sendShilianSkill(int _useType, int _skillId, int _cool_time,int _param,int _continued_time)
	{
		HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101510);
		message.add(101510);
		// Use type and skill id as bytes, then cool time, param and continued time, each narrowed
		// to a short.
		message.add((byte)_useType);
		message.add((byte)_skillId);
		message.add((short)_cool_time);
		message.add((short)_param);
		message.add((short)_continued_time);
		send(message);
	}

	/// <summary>
	/// 用于神符掉血
	/// </summary>
	public void sendShenfuDropBlood()
	{
		// Shen fu damage notice, command 101511, with no payload.
		HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101511);
		message.add(101511);
		send(message);
	}

	/// <summary>
	/// 暂停与继续 不需要加速和正常速度
	/// </summary>
	public void sendPauseAndContinue(int _type)
	{
		HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101512);
		message.add(101512);
		// Pause or continue type as a byte.
		message.add((byte)_type);

		send(message);
	}

	/// <summary>
	/// 神谕战场用于获得最后CD的状态
	/// </summary>
	public void sendGetSkipLastCDTime()
	{
		// Last-CD query, command 101513, with no payload.
		HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101513);
		message.add(101513);
		
		send(message);
	}

    #region 龙脉祭坛

    /// <summary>
    /// 请求进入缺货地图页面
    /// </summary>
    public void reqQueRomitCityInfo()
    {
        // City info, map entry, dice purchase and next-room requests carry no payload.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101601);
        message.add(101601);
        send(message);
    }

    /// <summary>
    /// 请求骰子地图
    /// </summary>
    public void reqEnterQueRomitMap()
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101602);
        message.add(101602);
        send(message);
    }

    /// <summary>
    /// 请求龙脉祭坛骰子点数
    /// </summary>
    public void reqApplayQueRomitDice(byte _gamblin)
    {
        HKDebug.LogBlue("请求下一个骰子数");
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101603);
        message.add(101603);

        // The gamble value is sent only when the dev config flag enables it. Otherwise a 0 byte
        // takes its place, so the message length is the same either way.
        if (HKDevSystemConfig.QueRomitGambling)
        {
            message.add(_gamblin);
        }
        else
        {
            message.add((byte) 0);
        }
        send(message);
    }

    /// <summary>
    /// 请求龙脉祭坛购买骰子
    /// </summary>
    public void reqQueRomitBuyDiceNum()
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101605);
        message.add(101605);
        HKDebug.Log("购买骰子");
        send(message);
    }

    /// <summary>
    /// 请求下一个房间配置
    /// </summary>
    public void reqApplayNextRoomConig()
    {
        HKDebug.Log("申请下一个房间配置 ");
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101606);
        message.add(101606);
        send(message);
    }

    /// <summary>
    /// 请求龙脉祭坛触发完成
    /// </summary>
    public void reqQueRomitTriggerFinish(int _id, string _param)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101604);
        message.add(101604);
        // Optional random short, then the event id and its parameter string.
        if (HKDevSystemConfig.RandomSeed)
        {
            message.add(HKRandom.NextShort());
        }
        message.add(_id);
        message.add(_param);
        HKDebug.Log("事件完成,id:" + _id + "参数:" + _param);
        send(message);
    }

    /// <summary>
    /// 龙脉祭坛事件请求服务器参数,比如商店
    /// </summary>
    public void reqQRTriggerServerParam(int _id)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101607);
        message.add(101607);
        // Event id as a full int.
        message.add(_id);
        HKDebug.Log("事件申请服务器参数,id:" + _id);
        send(message);
    }
    #endregion

    /// <summary>
    /// 请求商店物品列表
    /// </summary>
    /// <param name="pageType"></param>
    /// <param name="shopType">Shop type.商店类别 //1.神殿商店  2.兑换-物资兑换 3.兑换-装备熔炼</param>
    /// <param name="pay_type">Pay type.神殿商店子分类.</param>
    public void GetShopList(int pageType,int shopType = 1,int pay_type = 0)
    {
        // Written as shop type, page type, pay type, all bytes. shopType goes first even though it
        // is the second parameter.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101801);
        message.add(101801);
        message.add((byte)shopType);
        message.add((byte)pageType);
        message.add((byte)pay_type);

        send(message);
    }

    /// <summary>
    /// 商店 : 购买商品
    /// </summary>
    /// <param name="id">商店ID.</param>
    /// <param name="num">数量.</param>
    /// <param name="shopType">Shop type. -- 商城类别 //1.神殿商店  2.兑换-物资兑换 3.兑换-装备熔炼</param>
    public void BuyShopItem(int id, int num,int shopType = 1)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101802);
        message.add(101802);
        // Shop type byte, then item id and amount as full ints.
        message.add((byte)shopType);
        message.add(id);
        message.add(num);
        send(message);
    }

	/// <summary>
	/// 商店 : 刷新商店
	/// </summary>
	public void GuildShopRefresh()
	{
		// Shop refresh and the rare-item queries: the refresh has no payload, and the other two
		// send one int id each.
		HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101804);
		message.add(101804);
		send(message);
	}

	/// <summary>
	/// 商店 : 限时商店 -- 购买 -- 获得珍品需要的花费的钻石 -- 如果没有购买则不限制
	/// </summary>
	/// <param name="_shopId">商店ID.</param>
	public void GetPersonalLimitShopPrice(int _shopId)
	{
		HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101806);
		message.add(101806);
		message.add(_shopId);
		send(message);
	}

	/// <summary>
	/// 商店 : 请求购买的道具的类型 --珍品判断
	/// </summary>
	public void ReqShopSingleItem(int _itemID)
	{
		HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101807);
		message.add(101807);
		message.add(_itemID);
		send(message);
	}

    public void reqLoginAccrossServer(string _accountId, int serverId, int roleId)
    {
        // Cross-server login: account id string, then server id and role id as ints.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(200001);
        message.add(200001);
        message.add(_accountId);
        message.add(serverId);
        message.add(roleId);
        
        send(message);
    }

    
    #region 世界BOSS
    public void reqWorldBossData()
    {
        // World boss data, scene entry and entry-time purchase requests carry no payload.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(102902);
        message.add(102902);
        
        send(message);
    }

    public void reqApplayEnterWorldBossScene()
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(102901);
        message.add(102901);

        send(message);
    }

    public void reqBuyTimeSpaceEnterTimes()
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(102903);
        message.add(102903);
        send(message);
    }

    #endregion

    #region 充值系统

    /// <summary>
    /// 请求充值信息
    /// </summary>
    public void reqRechargeInfo()
    {
        // Recharge info and daily card claim requests carry no payload.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(103201);
        message.add(103201);
        send(message);
    }

    /// <summary>
    /// 请求领取月卡、永恒礼包每日钻石
    /// </summary>
    public void reqYhlbGet()
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(103202);
        message.add(103202);
        send(message);
    }

    #endregion

    #region 公会相关


    /// <summary>
    /// 公会创建
    /// </summary>
    /// <param name="_name"> 名称 </param>
    /// <param name="_icon"> 图标编号 </param>
    public void GuildCreate(string _name, int _icon)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(102201);
        message.add(102201);
        message.add(_name);
        // Guild name string, then the icon id narrowed to a byte.
        message.add((byte)_icon);
        send(message);
    }
    /// <summary>
    /// 公会列表
    /// </summary>
    /// <param name="_getPageNum"></param>
    public void GuildGetList(int _getPageNum)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(102209);
        message.add(102209);
        // Page number narrowed to a short.
        message.add((short)_getPageNum);
        send(message);
    }

    /// <summary>
    /// 公会搜索名称
    /// </summary>
    /// <param name="_name"></param>
    public void GuildSearch(string _name)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(102211);
        message.add(102211);
        message.add(_name);
        send(message);
    }

    /// <summary>
    /// 公会申请入会
    /// </summary>
    /// <param name="_id"></param>
    public void GuildJoin(int _id)
    {
        // The one-argument GuildJoin applies to a guild under 102202. The two-argument overload
        // below answers an application under 102203 with a decision byte.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(102202);
        message.add(102202);
        message.add(_id);
        send(message);
    }

    /// <summary>
    /// 公会入会审批
    /// </summary>
    /// <param name="_id"></param>
    /// <param name="typeId"></param>
    public void GuildJoin(int _id, int typeId)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(102203);
        message.add(102203);
        message.add(_id);
        message.add((byte)typeId);
        send(message);
    }

    /// <summary>
    /// 公会踢出成员
    /// </summary>
    /// <param name="_mId"></param>
    public void GuildRemoveMember(int _mId)
    {
        // Member id as a full int.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(102204);
        message.add(102204);
        message.add(_mId);
        send(message);
    }

    /// <summary>
    /// 获取公会成员列表  
    /// </summary>
    public void GuildGetMemberList()
    {
        // Member list, exit, upgrade, dissolve, apply list and refuse-all requests carry no
        // payload.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(102210);
        message.add(102210);
        send(message);
    }

    /// <summary>
    /// 退出公会
    /// </summary>
    public void GuildExit()
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(102205);
        message.add(102205);
        send(message);
    }

    /// <summary>
    /// 请求公会升级
    /// </summary>
    public void GuildUpGrade()
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(102206);
        message.add(102206);
        send(message);
    }

    /// <summary>
    /// 请求公会战神殿换座
    /// newguildbosspost协议
    /// </summary>
    /// <param name="heroId"></param>
    /// <param name="changePlaceIndex"></param>
    public void GuildPlaceChange(int heroId,int changePlaceIndex)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(102207);
        message.add(102207);
        message.add(heroId);
        // Hero id as an int, seat index as a byte.
        message.add((byte)changePlaceIndex);
        send(message);
    }

    /// <summary>
    /// 请求解散公会
    /// </summary>
    public void GuildDissolution()
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(102208);
        message.add(102208);
        send(message);
    }

    /// <summary>
    /// 请求公会申请列表
    /// </summary>
    public void GuildGetApplyMemberList()
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(102212);
        message.add(102212);
        send(message);
    }

    /// <summary>
    /// 全部拒绝
    /// </summary>
    public void GuildAllRefuset()
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(102213);
        message.add(102213);
        send(message);
    }

    /// <summary>
    /// 捐助
    /// </summary>
    public void GuildDonation(int _byte)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(102214);
        message.add(102214);
        // Donation option narrowed to a byte despite the int parameter.
        message.add((byte)_byte);
        send(message);
    }


	/// <summary>
	/// 请求公会离线奖励 targetType = 2  newguildbosspost
	/// </summary>
    public void GuildOfflineRewards()
    {
        // Offline reward requests carry no payload.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(102216);
        message.add(102216);
        send(message);
    }

    /// <summary>
    /// 获得公会boss离线奖励 targetType = 2  newguildbosspost
    /// </summary>
    public void GetGuildOfflineWin()
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(102217);
        message.add(102217);
        send(message);
    }


    /// <summary>
    /// 领取祭坛礼品 targetType = 2  newguildbosspost
    /// </summary>
    /// <param name="id">资源ID表 39_</param>
    public void GuildReceiveAltarGift(int id)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(102218);
        message.add(102218);
        // Gift id narrowed to a byte.
        message.add((byte)id);
        send(message);
    }

    /// <summary>
    /// 公会设置等级限制
    /// </summary>
    /// <param name="type"></param>
    /// <param name="grade"></param>
    public void GuildSetLimit(int type, int grade)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(102220);
        message.add(102220);
        // Limit type and grade, both bytes.
        message.add((byte)type);
        message.add((byte)grade);
        send(message);
    }

    /// <summary>
    /// 请求公会日志  
    /// </summary>
    public void GuildGetLog()
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(102221);
        message.add(102221);
        send(message);
    }


    /// <summary>
    /// 公会修改icon
    /// </summary>
    /// <param name="_icon"></param>
    public void GuildChangeIcon(int _icon)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(102222);
        message.add(102222);
        // Icon id narrowed to a byte, as in GuildCreate.
        message.add((byte)_icon);
        send(message);
    }
    /// <summary>
    /// 公会修改公告
    /// </summary>
    /// <param name="_notice"></param>
    public void GuildChangeNotice(string _notice)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(102223);
        message.add(102223);
        // Notice string as the only field.
        message.add(_notice);
        send(message);
    }


    /// <summary>
    /// 请求福利升级
    /// </summary>
    public void GuildWelfareUpGrade()
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(102224);
        message.add(102224);
        send(message);
    }









    /// <summary>
    /// 公会邀请玩家 申请者 --> 被邀请者 targetType
    /// </summary>
    /// <param name="_roleId"></param>
    public void GuildInvite(int _roleId)
    {
        // Invited role id as a full int.
        HKNetCore.HKMessageBean _message = HKNetCore.HKMessageBean.Instance(102226);
        _message.add(102226);
        _message.add(_roleId);
        send(_message);
    }


    /// <summary>
    /// 应答 被邀请者 --> 申请者   
    /// </summary>
    /// <param name="send_invite_id"> 邀请函ID_自增ID </param>
    /// <param name="send_player_id"> 邀请者ID </param>
    /// <param name="_type"> 2为同意拒绝 1 为拒绝,100.回馈，101.回馈拒绝 </param>
    public void GuildReplyInvite(int send_invite_id, int send_player_id, int _type)
    {
        HKNetCore.HKMessageBean _message = HKNetCore.HKMessageBean.Instance(102227);
        _message.add(102227);
        _message.add(send_invite_id);
        _message.add(send_player_id);
        // Invite id and inviter id as ints, then the reply type as a byte.
        _message.add((byte)_type);
        send(_message);
    }



    #region 公会捐赠


    /// <summary>
    /// 请求查看公会捐献协议  
    /// </summary>
    public void RequestGuildMercenHunList()
    {
        // Donation list query, command 104301, with no payload.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(104301);
        message.add(104301);
        send(message);
    }


    /// <summary>
    /// 发送公会捐献信息  
    /// </summary>
    /// <param name="mercenHunId">佣兵ID</param>
    public void SendGuildMercenHunMsg(int mercenHunId)
    {
        // Mercen id as a full int; donating (104304) and receiving (104305) send one int id each.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(104303);
        message.add(104303);
        message.add(mercenHunId);
        send(message);
    }

    /// <summary>
    /// 捐献合魂
    /// </summary>
    public void DonationGuildMercenHun(int id)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(104304);
        message.add(104304);
        message.add(id);
        send(message);
    }
    /// <summary>
    /// 领取合魂
    /// </summary>
    /// <param name="id"></param>
    public void ReceiveGuildMercenHun(int id)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(104305);
        message.add(104305);
        message.add(id);
        send(message);
    }


    #endregion



    #endregion

    #region 组队系统

    /// <summary>
    /// Team type as a byte.
    /// </summary>
    public void TeamCreate(int type)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(102801);
        message.add(102801);
        message.add((byte)type);
        send(message);
    }
    /// <summary>
    /// The team id string goes first, then the type and join-type bytes, which is not the parameter
    /// order.
    /// </summary>
    public void TeamJoin(int type, string teamManagerId, int joinType)//@teamManagerId:房间id,@type:邀请房间类型,@joinType:加入方式（快速加入或者选择邀请房间加入）
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(102802);
        message.add(102802);
        message.add(teamManagerId);
        message.add((byte)type);
        message.add((byte)joinType);
        send(message);
    }
    /// <summary>
    /// Quick join sends only the team type byte.
    /// </summary>
    public void TeamQuickJoin(int type)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(102803);
        message.add(102803);
        message.add((byte)type);
        send(message);
    }

    public void TeamExit()
    {
        // Team exit is logged before the empty request is built.
        HKDebug.LogBlue("退出队伍了");
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(102804);
        message.add(102804);
        send(message);
    }

    /// <summary>
    /// 移除成员
    /// </summary>
    /// <param name="removeHeroId"></param>
    public void TeamRemoveHero(int removeHeroId)
    {
        // Removed hero id as a full int.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(102805);
        message.add(102805);
        message.add(removeHeroId);
        send(message);
    }
    /// <summary>
    /// 显示我的状态
    /// </summary>
    public void TeamWinShowState(int type, int showState)//@showState 邀请状态1关闭  0打开
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(102806);
        message.add(102806);
        // The show state byte is written before the type byte, the reverse of the parameter order.
        message.add((byte)showState);
        message.add((byte)type);
        send(message);
    }
    /// <summary>
    /// Invite list request, command 102807, with no payload.
    /// </summary>
    public void TeamInviteList()
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(102807);
        message.add(102807);
        send(message);
    }
    /// <summary>
    /// 邀请其他玩家 p-->c
    /// </summary>
    public void TeamSendInvite(int sendReceiveId)
    {
        // The one-argument TeamSendInvite sends 102808. The four-argument overload answers an
        // invitation under 102809.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(102808);
        message.add(102808);
        message.add(sendReceiveId);
        send(message);
    }
    /// <summary>
    /// 如果应答了其他团队的邀请提示剧情需要这个协议--如果同意，代表已经在其他团队中了
    /// </summary>
    public void TeamSendInvite(int agree, string teamId, int teamType, int sendInviteId)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(102809);
        message.add(102809);
        // Agree byte, team id string, team type byte, then the invite id as an int.
        message.add((byte)agree);
        message.add(teamId);
        message.add((byte)teamType);
        message.add(sendInviteId);
        send(message);
    }


    #endregion


    //@riftId 木桩世界Id
    public void RiftEnterForDefense(int _riftId)
    {
        // Rift id as a full int; the apply, detail and exit-to-map requests send the same single
        // field.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(104002);
        message.add(104002);
        message.add(_riftId);
        send(message);
    }

    //申请守卫
    public void RiftApplyDefense(int _riftId)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(104003);
        message.add(104003);
        message.add(_riftId);
        send(message);
    }

    //处理守卫的申请
    public void RiftHandleApplyDefense(int _riftId, int _type)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(104004);
        message.add(104004);
        // The type byte is written before the rift id.
        message.add((byte)_type);
        message.add(_riftId);
        send(message);
    }

    //从木桩中退出进入世界地图
    public void RiftEnterForDekaron(int _riftId)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(104005);
        message.add(104005);
        message.add(_riftId);
        send(message);
    }

    //请求类型收藏队伍列表
    //@type 0 拜访者  1 邀请者
    public void TeamClassifyInviteList(int _type)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(104006);
        message.add(104006);
        // List type as a byte.
        message.add((byte)_type);
        send(message);
    }

    //查看单个的木桩的守卫详情
    public void RiftCheckDetail(int riftId)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(104007);
        message.add(104007);
        message.add(riftId);
        send(message);
    }

    //领取木桩盈利
    public void RiftGetProfit()
    {
        // Profit claim, apply list, close window, clear list and leader check requests carry no
        // payload.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(104008);
        message.add(104008);
        send(message);
    }

    /// <summary>
    /// 请求队伍申请者队伍列表
    /// </summary>
    public void RiftTeamApplyList()
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(104009);
        message.add(104009);
        send(message);
    }

    /// <summary>
    /// 告诉服务器退出界面
    /// </summary>
    public void RiftCloseWin()
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(104011);
        message.add(104011);
        send(message);
    }

    /// <summary>
    /// 清空队伍申请列表
    /// </summary>
    public void RiftClearTeamApplyList()
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(104012);
        message.add(104012);
        send(message);
    }
    /// <summary>
    /// 通知服务器准备好了
    /// </summary>
    /// <param name="_num"></param>
    public void RiftReadyEnterScene(int _num)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(104013);
        message.add(104013);
        // Ready count narrowed to a byte.
        message.add((byte)_num);
        send(message);
    }
    /// <summary>
    /// 检查一下自己是不是队长
    /// </summary>
    public void RiftTeamPlayerLord()
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(104014);
        message.add(104014);
        send(message);
    }
    /// <summary>
    /// 购买buff
    /// </summary>
    public void RiftBuyBuff(int _buffId)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(104020);
        message.add(104020);
        // Buff id as a full int.
        message.add(_buffId);
        send(message);
    }


    //----------ItemRefine-----------
    public void RefinerlyItemData(int _itemId, List<int> _itemRefinerlyIndexList)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(100515);
        message.add(100515);
        message.add(_itemId);
        // Item id, then a count byte and each refine index as a byte. Counts and indices above 255
        // do not fit.
        message.add((byte)_itemRefinerlyIndexList.Count);
        for (var i = 0; i < _itemRefinerlyIndexList.Count; i++)
            message.add((byte)_itemRefinerlyIndexList[i]);
        send(message);
    }

    public void RefinerlyItemSave(int _itemId, bool _save)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(100516);
        message.add(100516);
        message.add(_itemId);
        // Keep-or-discard choice sent as 1 or 0 after the item id.
        message.add(_save ? (byte)1 : (byte)0);
        send(message);
    }
    //--------ItemMerge------
    public void ReqItemMerge(int _itemId, int _targetItemId, int _num)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(100517);
        message.add(100517);
        message.add(_itemId);
        message.add(_targetItemId);
        // Source item, target item and amount, all full ints.
        message.add(_num);
        send(message);
    }
    /// <summary>
    /// 世界BOSS 进入场景
    /// </summary>
    public void EnterWorldBossScene()
    {
        // World boss scene entry, command 101331, with no payload.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101331);
        message.add(101331);
        send(message);
    }


    /// <summary>
    /// 玩家 对世界BOSS 造成伤害
    /// </summary>
    /// <param name="_monsterId"></param>
    /// <param name="_spellId"></param>
    /// <param name="_type"></param>
    /// <param name="_targetId"></param>
    public void PlayerDam(int _monsterId, int _spellId, byte _type, int _targetId)
    {
        // Logged through the world boss manager before the source id, spell id, type byte and
        // target id are written.
        HKWorldBossManager.Log("100907 source id = " + _monsterId + "    target id = " + _targetId);
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(100907);
        message.add(100907);
        message.add(_monsterId);
        message.add(_spellId);
        message.add(_type);
        message.add(_targetId);
        send(message);
    }


    /// <summary>
    /// Same per-skill body as reqAttackHurtDelaySend, nested one level deeper: a robot count byte,
    /// then for each robot its id and its skill blocks. The robot count is the raw dictionary
    /// count, so a robot whose skills are all skipped still appears, with a skill count of 0.
    /// Monsters are always type 2 here, with no rift case.
    /// </summary>
    public void reqRobotAttackHurtDelaySend(Dictionary<int, Dictionary<int, Dictionary<int, List<HKAttackParams>>>> _dic)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(100913);
        message.add(100913);
        
        message.add ((byte)_dic.Count);
        //写入 机器人  就一个
        foreach (KeyValuePair<int, Dictionary<int, Dictionary<int,List<HKAttackParams>>>> robotPair in _dic)
        {
            //写入机器人Id
            message.add(robotPair.Key);
            //写入技能
            Dictionary<int, Dictionary<int, List<HKAttackParams>>> skill = robotPair.Value;
            // countSentSkills keeps this byte equal to the number of skill blocks the loop below
            // writes for this robot.
            message.add((byte)countSentSkills(skill));
            HKDebug.Log("write skill count = "+skill.Count);
            foreach (KeyValuePair<int, Dictionary<int, List<HKAttackParams>>> skillPair in skill)
            {
                //没有目标 直接跳过
                if(null == skillPair.Value || skillPair.Value.Count <= 0)
                {
                    continue;
                }
                HKDebug.Log("skill id = "+skillPair.Key );
                message.add(skillPair.Key);
                
                // countSentTargets applies the same first-parameter and -1 id skips as the loop
                // that follows.
                message.add ((byte)countSentTargets(skillPair.Value));
                HKDebug.Log("write skill id & target count = "+skillPair.Key+","+skillPair.Value.Count);
                //写入目标
                foreach (KeyValuePair<int, List<HKAttackParams>> paramsPair in skillPair.Value)
                {
                    //每个尸体所释放技能次数
                    
                    HKAttackParams attackParams = paramsPair.Value[0];
                    if(attackParams == null)
                        continue;
                    //添加伤害类型
                    int type = 1;
                    if ( null != (attackParams.target as HKSpriteMonsterL))
                    {
                        type = 2;
                    }
                    else if (null != (attackParams.target as HKPlayerL))
                    {
                        if (CommonTools.IsInHuntKill())
                        {
                            if (HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().GetIsRobot(attackParams.target.Data.id))
                            {
                                type = 4;
                            }
                            else
                            {
                                type = 1;
                            }
                        }
                        else
                        {
                            type = 1;	
                        }
                        
                    }
                    else if(null != (attackParams.target as HKMercenL))
                    {
                        type = 3;
                    }
                    
                    int targetId = -1;
                    int.TryParse(attackParams.target.LocalId,out targetId);
                    if(-1==targetId)
                    {
                        continue;
                    }
                    //添加类型 --补充目标类型
                    message.add((byte)type);
                    message.add(targetId);
                    //添加每秒伤害次数
                    message.add((byte)paramsPair.Value.Count);
                    HKDebug.Log("write target info = " + type + ", " + targetId + "," + paramsPair.Value.Count);
                }
                
            }

        }
        
        
        
        send(message);
    }


    /// <summary>
    /// 公会BOSS获取关卡当前血量
    /// </summary>
    /// <param name="guildId"></param>
    public void GetGuildBossLevelHP(int guildId)
    {
        // Guild id as a full int; the kill record request sends the same field under 101337.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101336);
        message.add(101336);
        message.add(guildId);
        send(message);
    }

    /// <summary>
    /// 公会BOSS获取击杀记录
    /// </summary>
    public void GetGuildBossRecord(int guildId)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101337);
        message.add(101337);
        message.add(guildId);
        send(message);
    }
    /// <summary>
    /// 公会BOSS复活
    /// <param name="otherHeroId">复活的是否是队员 0为自己  </param>
    /// <param name="type">复活类型 1为消耗复活币 2为消耗钻石 </param>
    /// </summary>
    public void GuildBossReviveLife(int otherHeroId, int type)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101341);
        message.add(101341);
        // Hero id as an int, revive type as a byte.
        message.add(otherHeroId);
        message.add((byte)type);
        send(message);
    }

    /// <summary>
    /// 请求公会boss重置关卡
    /// </summary>
    /// <param name="_requestByte">1为界面 2为请求重置（此时type不为0） </param>
    /// <param name="_resetType">1为正常 2为超级  </param>
    public void GuildBossResetTeamLevel(int _requestByte, int _resetType)
    {
        HKDebug.Log(string.Format("101342,请求公会boss重置关卡：请求类型：{0}，关卡进度类型:{1}",
            _requestByte == 1 ? "请求界面" : "重置关卡进度",
            _resetType == 1 ? "正常" : "超级"));
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101342);
        message.add(101342);
        message.add((byte)_requestByte);
        // The reset type is appended only when the request byte is 2. A request byte of 1 sends
        // that byte alone.
        if (_requestByte == 2)
            message.add((byte)_resetType);
        send(message);
    }


	/// <summary>
	/// 血魔池 : 吸蓝血黄
	/// </summary>
	/// <param name="_id">血魔池ID.</param>
	/// <param name="_isHp">吃的是否是HP.</param>
	public void EatHpMpPool(int _id, bool _isHp)
	{
		HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(100912);
		message.add(100912);
		message.add(_id);
		// Pool id, then whether HP was taken, as 1 or 0 through boolTobyte.
		message.add(boolTobyte(_isHp));
		send(message);
	}


	/// <summary>
	/// 通知服务器主角死亡
	/// </summary>
	public void HeroDead()
	{
		// Hero death notice, command 101113, with no payload.
		HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(101113);
		message.add(101113);
		send(message);
    }

	#region 木桩世界

	/// <summary>
	/// 请求木桩列表
	/// </summary>
	public void RiftGetList()
	{
		// Rift list request, command 104001, with no payload.
		HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(104001);
		message.add(104001);
		send(message);
    }

	#endregion

	#region -----------vip相关协议-----------


	/// <summary>
	/// vip礼品领取
	/// </summary>
	/// <param name="_vipLevel">最小是1</param>
	public void RequsetVIPReceiveGift(byte _vipLevel)
	{
		HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(104102);
		message.add(104102);
		// VIP level as a byte; the purchase request writes the same field under 104101.
		message.add(_vipLevel);
		send(message);

	}

	/// <summary>
	/// vip礼品购买
	/// </summary>
	/// <param name="_vipLevel">最小是1</param>
	public void RequestVIPBuyItem(byte _vipLevel)
	{
		HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(104101);
		message.add(104101);
		message.add(_vipLevel);
		send(message);

	}

	#endregion


    #region -----------称号相关协议-----------

    /// <summary>
    /// 爵位升级
    /// </summary>
    public void reqPeerageUpgrade()
    {
        // Peerage upgrade, peerage reward and title info requests carry no payload.
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(103402);
        message.add(103402);
        
        send(message);
    }

    /// <summary>
    /// 领取爵位奖励
    /// </summary>
    public void reqPeerageRewardReceive()
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(103403);
        message.add(103403);
        
        send(message);
    }
    
    /// <summary>
    /// 请求称号设置
    /// </summary>
    public void reqTitleSetting(int _id, bool _use, bool _show)
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(103501);
        message.add(103501);
        message.add(_id);
        // The show flag is written before the use flag, opposite to the parameter order.
        message.add(_show? (byte)1 : (byte)0);
        message.add(_use ? (byte)1 : (byte)0);
        send(message);
    }

    /// <summary>
    /// 请求称号数据信息
    /// </summary>
    public void reqTitleProcInfo()
    {
        HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(103503);
        message.add(103503);
        
        send(message);
    }

    #endregion

	/// <summary>
	/// 佣兵释放技能 --100908
	/// </summary>
	public void MercenAttackSprite(int _spellId,int _targetType,int _attackTargetId)
	{
		HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(100908);
		// Spell id, target type byte and target id: the multiplayer spell layout under 100908.
		message.add(100908);
		message.add(_spellId);
		message.add((byte)_targetType);
		message.add(_attackTargetId);
		
		send(message);
	}

	/// <summary>
	/// 发送切换地图
	/// </summary>
	public void ReqSceneChange(int sceneId)
	{
		// Scene id as a full int.
		HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(100012);
		message.add(100012);
		message.add(sceneId);
		send(message);
	}

	/// <summary>
	/// 离开地图
	/// </summary>
	public void MainCityLeave()
	{
		// Map leave notice, command 103001, with no payload.
		HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(103001);
		message.add(103001);
		
		send(message);
	}

	/*-------------------------------bool-byte-----------------------------------*/

	public static byte boolTobyte(bool isValue)
	{
		// false gives 0 and true gives 1, the encoding used for the flags sent above.
		if(!isValue)
		{
			return 0;
		}
		return (byte)1;
	}
	
	/// <summary>
	/// This overload has the same name but maps the other way: 0 gives false, and any other byte,
	/// such as 2, gives true.
	/// </summary>
	public static bool boolTobyte(byte Value)
	{
		if(Value == 0)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Static heartbeat that returns send's result: 1 on success, and anything else only after
	/// sendMsgFail has run.
	/// </summary>
	public static int SendHeartBeat()
	{
		HKNetCore.HKMessageBean message = HKNetCore.HKMessageBean.Instance(102000);
		message.add(102000);
		return send(message);
	}
}
