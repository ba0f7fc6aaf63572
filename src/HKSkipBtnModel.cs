/*
 * Holds skip-button state: cool-down values kept in ObscuredFloat and ObscuredInt fields behind
 * plain float and int properties, plus public jump-group fields and a skip flag.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class HKSkipBtnModel
{
    public float LastCoolTime
    {
        get { return lastCoolTime; }
        set { lastCoolTime = value; }
    }

    public int CoolTime
    {
        get { return coolTime; }
        set { coolTime = value; }
    }
    private ObscuredFloat lastCoolTime;
    private ObscuredInt coolTime;
    public int jump_group_diamo;
    public int jump_group;
    public bool isHaveSkip;
}
