/// <summary>
/// Spawn rule for child monsters.
/// </summary>
public class HKChildInfo
{
	//怪物ID
    public int id;
	//出生怪物数量上限
    public int max;
	//出生间隔发
    public float intervalTime;
}
