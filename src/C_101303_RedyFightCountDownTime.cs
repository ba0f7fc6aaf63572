/*
 * Sets up the opponent when the countdown begins, then fills both role panels of the 1v1 window,
 * starts the countdown and begins sending attack messages. A leading byte of 1 means a robot built
 * from the message: its stats, spawn point, avatar ids and optional transform state are read, it
 * is spawned as an enemy, and its AI is attached four seconds later. Any other value means a real
 * player, found by id among existing sprites. If that player is missing, the method returns before
 * the window or the attack sending is touched.
 */
using UnityEngine;
using HKNetCore;

public class C_101303_RedyFightCountDownTime {

    public static void parseData()
    {
        //服务器给自己发送 campID=1 自己是红方  campID=2 自己是蓝方
        GameObject window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.JingJiChang1V1FuBenWindow, false);
        JingJiChang1V1FuBenWindow script1V1 = window.GetComponent<JingJiChang1V1FuBenWindow>();

        byte fighterType = HKNetCore.HKNetWorkMessageBack.ReadByte();    
        HKScene_1V1Test.isRobot = fighterType == 1 ? true : false;
        // 机器人
        if (fighterType == 1)
        {
            HKSpriteData spriteData = new HKSpriteData();
            spriteData.ai_type = new System.Collections.Generic.List<int>();
            spriteData.m_name_i18n = spriteData.m_name = HKNetCore.HKNetWorkMessageBack.ReadString();

            spriteData.level = HKNetCore.HKNetWorkMessageBack.ReadInt();
            spriteData.hp_max = HKNetCore.HKNetWorkMessageBack.ReadInt();
            // The robot starts at full health.
            spriteData.hp = spriteData.hp_max;
            // This first avatar string is kept apart and later combined with the transform avatar.
            // The avatar id stored on spriteData comes from avtStr below.
            string avatarid = HKNetCore.HKNetWorkMessageBack.ReadString();

            spriteData.move_speed = HKNetCore.HKNetWorkMessageBack.ReadFloat();
            spriteData.attack = HKNetCore.HKNetWorkMessageBack.ReadInt();
            spriteData.defence = HKNetCore.HKNetWorkMessageBack.ReadInt();
            spriteData.critical = HKNetCore.HKNetWorkMessageBack.ReadInt();
            spriteData.critical_break = HKNetCore.HKNetWorkMessageBack.ReadInt();
            spriteData.critical_multiple = HKNetCore.HKNetWorkMessageBack.ReadInt();
            spriteData.critical_break_multiple = HKNetCore.HKNetWorkMessageBack.ReadInt();

            spriteData.turned_life_time = HKNetCore.HKNetWorkMessageBack.ReadFloat(); // 属性变身时间
            spriteData.m_element = HKNetCore.HKNetWorkMessageBack.ReadByte();
            Vector3 position = Vector3.zero;
            position.x = HKNetCore.HKNetWorkMessageBack.ReadInt();
            position.y = HKNetCore.HKNetWorkMessageBack.ReadInt();
            position.z = HKNetCore.HKNetWorkMessageBack.ReadInt();

            string avtStr = HKNetCore.HKNetWorkMessageBack.ReadString();
            // 由于某些东西，这里重新抽取了avtStr.因为之前的avtStr 部分装备的特效没有显示，可能是已经给了物品Id
            string avtId = string.Empty;
            // Each comma-separated entry keeps only the text before its first semicolon, so
            // "a;1,b;2,c" becomes "a,b,c". An entry with no semicolon is kept whole.
            string[] avtArr = avtStr.Split(',');
            for (int i = 0; i < avtArr.Length; ++i)
            {
                avtId += avtArr[i].Split(';')[0];
                if (i != avtArr.Length - 1)
                {
                    avtId += ",";
                }
            }
            spriteData.avatarid = avtId;

            spriteData.occupation = HKNetCore.HKNetWorkMessageBack.ReadByte();
            byte rebotTurnedStateId = HKNetCore.HKNetWorkMessageBack.ReadByte();
            HKDebug.Log("机器人的变身形态ID:" + rebotTurnedStateId, "g");

            // A state byte of 0 means no transform form.
            HKSpriteDefine.HKPlayerState state = (HKSpriteDefine.HKPlayerState)rebotTurnedStateId;
            int robotTurnedLevel = HKNetCore.HKNetWorkMessageBack.ReadByte();
            // The transform avatar is read even when the state is 0, so the following fields stay
            // aligned.
            string turned_avatarId = HKNetCore.HKNetWorkMessageBack.ReadString();
            if (rebotTurnedStateId != 0)
            {
                // For example, "x" and "y" join as "x#y". This combined string and the trimmed
                // spriteData.avatarid are both passed to AddPVPRobot.
                avatarid = avatarid + "#" + turned_avatarId;
            }
            HKPlayerL robot = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddPVPRobot(spriteData, position, spriteData.avatarid, avatarid);
            UnityEngine.Object robot_aniCtrl = HKSingletonMonoBehaviour<HKAniControllerManager>.GetInstance().GetActOrMainCityControllerByOcc(false,spriteData.occupation);
            robot.GetComponent<Animator>().runtimeAnimatorController = robot_aniCtrl as RuntimeAnimatorController;

            robot.power = HKSpriteDefine.HKSpritePower.Enemy;
            robot.ui.Init(robot);

            if (rebotTurnedStateId != 0)
            {
                robot.RobotTurnedStates.Add(state, robotTurnedLevel);
                HKDebug.Log("对象：" + spriteData.m_name_i18n + "拥有变身形态：" + state + " 等级：" + robotTurnedLevel + "时间：" + spriteData.turned_life_time, "g");
            }

            HKScene_1V1Test.targetSprite = robot;
            robot.gameObject.layer = LayerMask.NameToLayer("HKPlayerLayer");
            robot.power = HKSpriteDefine.HKSpritePower.Enemy;
            
            // The robot has no behavior until the 4-second timer fires. The delegate captures this
            // robot instance.
            vp_Timer.In(4f, delegate()
            {
                robot.Behavior = new HKAi_Behavior(robot);
                HKDebug.Log("===================" + robot, "g");
                HKDebug.Log("===================" + robot.Behavior, "g");
				// After Enter, all sub-nodes are removed before the PVP node is added, so that
				// node ends up as the only sub-node.
				robot.Behavior.Enter();
				robot.Behavior.RemoveAllSubNodes();
				robot.Behavior.AddSubNode(new HKAi_HeroPVP(robot));
            });
        }
        else
        {
            int playerId = HKNetCore.HKNetWorkMessageBack.ReadInt();
            // The player id is turned into a string for the lookup.
            HKSpriteL playerSprite = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindPlayrById(playerId + "");
            if (playerSprite == null)
            {
                Debug.LogError("进入献血对决1v1后没有找到玩家：" + playerId);
                return;
            }
            Object playerController = HKSingletonMonoBehaviour<HKAniControllerManager>.GetInstance().GetActOrMainCityControllerByOcc(false, playerSprite.Data.occupation);
            playerSprite.GetComponent<Animator>().runtimeAnimatorController = playerController  as RuntimeAnimatorController;
            HKScene_1V1Test.targetSprite = playerSprite;
            playerSprite.gameObject.layer = LayerMask.NameToLayer("HKPlayerLayer");
        }

        // Both branches set targetSprite, and the second panel is filled from it.
        HKHeroL heroSprite = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;        
        script1V1.setRole1Data(heroSprite);
        script1V1.setRole2Data(HKScene_1V1Test.targetSprite);
        script1V1.countDownStartFight();
        // Attack messages start here and are stopped by the match result reply.
        HKSingletonMonoBehaviour<HKAttackMessageSendManager>.GetInstance().StartSendAttackMessage();
	}
}
