/// <summary>
/// Reads a hero id and compares it with the local hero's id. A match runs the manager's own-cancel
/// path; any other id goes to the other-cancel path with that id.
/// </summary>
public class C101362_HuntKillCancelMatch
{
    public static void parseData()
    {
        int heroId = HKNetCore.HKNetWorkMessageBack.ReadInt();

		if (heroId == HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance ().Hero.Data.id)
        {
			HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().HuntKillMyCancelMatch();
		}else{
			HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().HuntKillOtherCancelMatch(heroId);
		}
	}
}
