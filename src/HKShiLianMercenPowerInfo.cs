/// <summary>
/// Holds five combat numbers for one record (id, attack, critical, critical_multiple and
/// attack_speed). Each is stored in an Anti-Cheat Toolkit ObscuredInt or ObscuredFloat field, which
/// keeps it encoded in memory, and is exposed through a plain int or float property that converts
/// on every get and set.
/// </summary>
public class HKShiLianMercenPowerInfo
{
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _id;
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _attack;
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _critical;
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat _critical_multiple;
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat _attack_speed;

    public int id
    {
        set { _id = value; }
        get { return _id; }
    }
    public int attack
    {
        set { _attack = value; }
        get { return _attack; }
    }
    public int critical
    {
        set { _critical = value; }
        get { return _critical; }
    }
    public float critical_multiple
    {
        set { _critical_multiple = value; }
        get { return _critical_multiple; }
    }
    public float attack_speed
    {
        set { _attack_speed = value; }
        get { return _attack_speed; }
    }
}
