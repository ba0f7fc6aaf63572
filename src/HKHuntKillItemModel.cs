/// <summary>
/// Data for one ranking row, read by HKHuntKillItem; type selects which extra scores apply.
/// </summary>
public class HKHuntKillItemModel
{
    public int type;
    public int ranking;
    public int job;
    public string name;
    public int level;
    public int killNum;
    public int huntIntegral;
    public int honor;
    public int integral;
}
