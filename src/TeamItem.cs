/*
 * Plain data for one team row and its members; the team list window overwrites orderId and flips
 * its sign depending on whether myTeamID is empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class TeamItem
{
    public int orderId = 1;
    public int teamHeroNum = 0;
    public string teamID;
    public int teamState;
    public List<TeamHeroItem> teamHeroItemList = new List<TeamHeroItem>();
}

public class TeamHeroItem
{
    public int heroId;
    public bool isManager;
    public string heroName;
    public int power;
    public int grade;
    public int job;
    public string jobStr;
    public bool isOnline;
    public float currHP;
}
