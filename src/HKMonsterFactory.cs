/// <summary>
/// 怪物工厂类
/// </summary>
public class HKMonsterFactory : HKSingletonMonoBehaviour<HKMonsterFactory>
{
	/// <summary>
	/// 热更新脚本, init 时创建
	/// </summary>
	private HKHotFixItem hotFixItem = null;

	public void init()
	{
		hotFixItem = new HKHotFixItem("L_HKMonsterFactory", typeof(HKMonsterFactory), this);
	}
}
