using HKNetCore;
/// <summary>
/// 吞噬血池推送 (蝙蝠战)
/// </summary>
public class C100912_EatHpMpPool_Back
{
    public static void parseData()
    {
        // 自己是否吸收到血池 1-是 0-否
        int eatOrNot = HKNetWorkMessageBack.ReadInt();
        // 共吸收给自己多少血量
        int eatValue = HKNetWorkMessageBack.ReadInt();
        HKSingletonMonoBehaviour<HKWorldBossManager>.GetInstance().EatHotPoolToPlayer(eatOrNot, eatValue);
    }
}
