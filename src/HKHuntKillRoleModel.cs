/// <summary>
/// Plain data for one hunt-kill participant; match slots read heroId, job and name, and room icons
/// read job and write isDead.
/// </summary>
public class HKHuntKillRoleModel
{
    public int heroId;
    public int job;
    public string name;
    public bool isRobot;
    public int orderID;
    public bool isDead;

    public HKHuntKillDefine.HuntKillRoom room;
}
