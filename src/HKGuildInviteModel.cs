/*
 * Data for a guild invite: sender's id and name, guild's id and name.
 */
using UnityEngine;

public class HKGuildInviteModel
{
    public int sendInviteHeroId;        //发送请求人id
    public string sendInviteHeroName;   //发送请求人name
    public int guildId;                 //公会Id
    public string guildName;            //公会Name
}
