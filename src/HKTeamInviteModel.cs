/*
 * One received team invite: team, team type and the player who sent it.
 */
using UnityEngine;

public class HKTeamInviteModel
{
    public int teamType = 1;
    public string teamId;
    public int sendInviteHeroId;
    public string sendInviteHeroName;
}
