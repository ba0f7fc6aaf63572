/*
 * Simulates players entering and leaving the hero's view without server messages. init adds nine
 * records with occupation values 0, 100 and 101, random negative ids, fixed avatar strings, a
 * random mercenary model and star, and a position near the hero. AddPlayerEnterEyes_Test then
 * registers two vp_Timer callbacks: one hands uncreated records to the hero as
 * ProtocolDefine_100101, and one recovers a random created player and returns it to the uncreated
 * pool. The lists are static and init appends to them, so each call grows them.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Test add player enter Eyes.
/// </summary>
public class TestAddPlayerEnterExitEyes
{
    public TestAddPlayerEnterExitEyes()
    {
    }


    /// <summary>
    /// Avatar strings for one group of three test players, indexed 0 to 2 by the loop that follows.
    /// </summary>
    static List<string> human_eqipus = new List<string>();

    static  List<string> ass_equips = new List<string>();
    static List<string> mowu_equip = new List<string>();

    /// <summary>
    /// AddOtherPlayerInfo holds every simulated record, and CreateList holds those handed to the
    /// hero and not yet recovered; each record's isCreate flag follows that membership.
    /// </summary>
    static List<OhterPlayerInfo> AddOtherPlayerInfo = new List<OhterPlayerInfo>();

    static List<OhterPlayerInfo> CreateList = new List<OhterPlayerInfo>();

    /// <summary>
    /// Mercenary model ids; each test player gets one of them at random.
    /// </summary>
    public static int[] mercen_ids = new int[] { 1478, 1476, 1455, 1260, 1477 };

    public static void init()
    {
        //人类
        human_eqipus.Add("10101,10102, 10103, 10104, 10105, 10106, 10107, 10108");
        human_eqipus.Add("10401,10402,10403,10404,10405,10406,10407,10408");
        human_eqipus.Add("10501,10502,10503,10504,10505,10506,10507,10508");
        // Each loop reads the hero's transform, so a hero must exist before init runs.
        for (int i = 0; i < 3; i++)
        {
            OhterPlayerInfo player = new OhterPlayerInfo();

            // Unity's int Random.Range excludes the upper bound, so this id falls in -100000 to
            // -20001.
            player.id = Random.Range(-100000, -20000);
            player.player_name = "id"+player.id;
            player.avatar = human_eqipus[i];

            // Gem and strengthen strings are left empty.
            player.stoneInfo = player.stregthenInfo = string.Empty;

            // X and Z are offset from the hero by -5 to 4 whole units, and Y matches the hero.
            player.posInfo = new Vector3(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform.position.x + Random.Range(-5, 5), HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform.position.y, HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform.position.z+ Random.Range(-5, 5));

            player.occ = 0;

            player.mercen_id = mercen_ids[Random.Range(0, mercen_ids.Length)];
            // Stars are 0 to 5, so in the city only players with stars 3 to 5 get a mercenary
            // shown.
            player.mercen_star = Random.Range(0, 6);
            AddOtherPlayerInfo.Add(player);
        }

        //精灵
        ass_equips.Add("20101,20202,20203,20204,20205,20206,20207,20208");
        ass_equips.Add("20301,20302,20303,20304,20304,20306,20307,20308");
        ass_equips.Add("20501,20502,20503,20504,20505,20506,20507,20508");
        for (int i = 0; i < 3; i++)
        {
            OhterPlayerInfo player = new OhterPlayerInfo();

            player.id = Random.Range(-200000, -30000);
            player.player_name = "id"+player.id;
            player.avatar = ass_equips[i];

            player.stoneInfo = player.stregthenInfo = string.Empty;

            player.posInfo = new Vector3(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform.position.x + Random.Range(-5, 5), HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform.position.y, HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform.position.z + Random.Range(-5, 5));
            player.occ = 100;
            player.mercen_id = mercen_ids[Random.Range(0, mercen_ids.Length)];
            player.mercen_star = Random.Range(0, 6);
            AddOtherPlayerInfo.Add(player);
        }

        //魔物
        mowu_equip.Add("30201,30202,30203,30204,30205,30206,30207,30208");
        mowu_equip.Add("30301,30302,30303,30304,30305,30306,30307,30308");
        mowu_equip.Add("30401,30402,30403,30404,30405,30406,30407,30408");
        for (int i = 0; i < 3; i++)
        {
            OhterPlayerInfo player = new OhterPlayerInfo();

            player.id = Random.Range(-300000, -40000);
            player.player_name = "id"+player.id;
            player.avatar = mowu_equip[i];

            player.stoneInfo = player.stregthenInfo = string.Empty;

            player.posInfo = new Vector3(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform.position.x + Random.Range(-5, 5), HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform.position.y, HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform.position.z + Random.Range(-5, 5));
            player.occ = 101;
            player.mercen_id = mercen_ids[Random.Range(0, mercen_ids.Length)];
            player.mercen_star = Random.Range(0, 6);
            AddOtherPlayerInfo.Add(player);
        }
    }

    public static void AddPlayerEnterEyes_Test()
    {
        init();
        vp_Timer.In(0f, () =>
       {
           for (int i = 0; i < AddOtherPlayerInfo.Count; i++)
           {

               OhterPlayerInfo player = AddOtherPlayerInfo[i];
               // Records already created are skipped, so each one is handed over once until it is
               // recovered.
               if (player != null && (!player.isCreate))
               {
                   ProtocolDefine_100101 EynshootAddPlayer = new ProtocolDefine_100101();

                   //角色id
                   EynshootAddPlayer.playerId = player.id;
                   //角色名称
                   EynshootAddPlayer.playerNamei18n = player.player_name;
                   EynshootAddPlayer.avatar = player.avatar;
                   EynshootAddPlayer.stoneInfo = player.stoneInfo;
                   EynshootAddPlayer.strengthenInfo = player.stregthenInfo;
                   EynshootAddPlayer.x = player.posInfo.x;
                   EynshootAddPlayer.y = player.posInfo.y;
                   EynshootAddPlayer.z = player.posInfo.z;
                   EynshootAddPlayer.occ = player.occ;
                   // Every test player is flagged as having a mercenary, and its model id is the
                   // mercenary id picked in init.
                   EynshootAddPlayer.isHaveMercen = true;
                   EynshootAddPlayer.mercen_modelId = player.mercen_id;
                   EynshootAddPlayer.mercen_star = player.mercen_star;
                   HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.AddPlayerEnterHeroEyes(EynshootAddPlayer);
                   CreateList.Add(player);
                   player.isCreate = true;
               }
           }
       }, -1, 5);


            vp_Timer.In(5, () =>
           {
               // With an empty list, Random.Range(0, 0) returns 0, the bound check fails, and
               // nothing happens.
               int sk = Random.Range(0, CreateList.Count);
               if (sk < CreateList.Count)
               {
                   OhterPlayerInfo pl = CreateList[sk];
                   if (pl != null)
                   {
                       if (pl.isCreate)
                       {
                           int id = pl.id;
                           HKSpriteL hKSpriteL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpriteByLocalId(id + string.Empty);
                           if (null != hKSpriteL)
                           {
                               // The sprite is recovered if it is found, while the record is
                               // flagged uncreated and removed from CreateList either way, so the
                               // first callback can add it again.
                               HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().RecoverOtherPlayer(hKSpriteL);
                           }
                           pl.isCreate = false;
                           CreateList.RemoveAt(sk);
                       }
                   }
               }
           }, -1, 0.5f);
    }

}



/// <summary>
/// Test-only data for one simulated player.
/// </summary>
public class OhterPlayerInfo
{
    public int id;
    public string player_name;
    public string avatar;
    public string stoneInfo;
    public string stregthenInfo;
    /// <summary>
    /// Stays at the origin until init sets it near the hero.
    /// </summary>
    public Vector3 posInfo = Vector3.zero;
    public int occ;
    public int mercen_id;

    public int mercen_star;

    /// <summary>
    /// True while this record is handed to the hero and not yet recovered.
    /// </summary>
    public bool isCreate = false;
}
