/// <summary>
/// 钱箱：密室与地下城中的宝箱，和宝箱一样不受伤害，机关或结算时 PlayDrop 打开并掉落
/// </summary>
public class HKMonster_CoinBox : HKMonster_Treasure
{
    public HKMonster_CoinBox()
    {

    }
}
