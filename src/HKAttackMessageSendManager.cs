/*
 * Sends attack packets to the server in batches. A timer stored in sendAttackMessageTimer starts
 * with no delay and has a 0.5-second interval. On each tick it flushes the hero's own and
 * mercenary attack packages. In a hunt-kill fight where this client is the room host, the tick
 * also gathers every room robot's parsed packages into one request. StopSendAttackMessage cancels
 * that same handle. It then clears pending packages on the hero and on the robots registered
 * through AddRobotPlayerL, which is a list kept apart from the room's robot list.
 */
using System.Collections.Generic;
public class HKAttackMessageSendManager : HKSingletonMonoBehaviour<HKAttackMessageSendManager>
{

    private vp_Timer.Handle sendAttackMessageTimer = new vp_Timer.Handle();

    private List<HKPlayerL> robotPlayerL = new List<HKPlayerL>();

    public void StartSendAttackMessage()
    {
        // The handle passed last is the one StopSendAttackMessage cancels, so a second start
        // before a stop reuses the same handle.
        vp_Timer.In(0, delegate (object args)
        {
            if (null != HKSpriteManager.GetInstance().Hero)
            {
                HKSpriteManager.GetInstance().Hero.SendAttackPackagesToServer();
                HKSpriteManager.GetInstance().Hero.SendMercenAttackPackageToServer();
            }

            if (CommonTools.IsInHuntKillFight())
            {
                //是猎杀战斗的话

                if (HKHuntKillManager.GetInstance().isHostRole )
                {
                    //是房主
                    Dictionary<int, Dictionary<int, Dictionary<int, List<HKAttackParams>>>> robotAttackPackageDic = new Dictionary<int, Dictionary<int, Dictionary<int, List<HKAttackParams>>>>();
                    // The outer key is each robot's data id, and the inner dictionaries are
                    // whatever GetParseAttackPackage built for that robot.
                    List<HKPlayerL> robotL = HKHuntKillManager.GetInstance().GetRobotByRoom();
                    for (int i = 0; i < robotL.Count; i++)
                    {
                        HKPlayerL robot = robotL[i];
                        Dictionary<int, Dictionary<int, List<HKAttackParams>>> startLayerType = robot.GetParseAttackPackage();
                        // Robots with nothing parsed are left out of the request and keep their
                        // package list.
                        if (null != startLayerType && startLayerType.Count > 0 )
                        {
                            robotAttackPackageDic.Add(robot.Data.id, startLayerType);
                            // Clearing the list once its packets are captured keeps the next tick
                            // from sending them again.
                            robot.heroAttackPackageList.Clear();
                        }
                    }
                    // No request goes out on a tick where no robot had packets.
                    if (robotAttackPackageDic.Count > 0)
                        HKRequestManager.getInstance().reqRobotAttackHurtDelaySend(robotAttackPackageDic);
                }
            }

        }, null, -1, 0.5f, sendAttackMessageTimer);


    }

    public void StopSendAttackMessage()
    {
        if (null != sendAttackMessageTimer) sendAttackMessageTimer.Cancel();

        if (null != HKSpriteManager.GetInstance().Hero)
        {
            HKSpriteManager.GetInstance().Hero.ClearAttackSendPackage();
        }

        // Only robots registered through AddRobotPlayerL are cleared here, and the list is then
        // emptied, so a robot must be added again after a stop.
        if (this.robotPlayerL.Count > 0)
        {
            for (int i = 0; i < this.robotPlayerL.Count; i++)
            {
                HKPlayerL robot = this.robotPlayerL[i];
                if (null != robot)
                {
                    robot.ClearAttackSendPackage();
                }
            }
            this.robotPlayerL.Clear();
        }
    }


    /// <summary>
    /// 将机器人添加到待发送攻击包中
    /// </summary>
    /// <param name="_robot"></param>
    public void AddRobotPlayerL(HKPlayerL _robot)
    {
        // The Contains check keeps each robot in the list only once.
        if (!robotPlayerL.Contains(_robot))
        {
            this.robotPlayerL.Add(_robot);
        }
    }
}
