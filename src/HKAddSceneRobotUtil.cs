/// <summary>
/// 主城机器人(HKSceneRobot)工具单件. HKApplicationEvent 在程序初始化时 GetInstance() 把它建出来,
/// 此外没有别的调用.
/// </summary>
public class HKAddSceneRobotUtil : HKSingletonMonoBehaviour<HKAddSceneRobotUtil>
{
}
