/*
 * Handles the enter-main-city reply. It reads, in fixed wire order, the hero's id, server id,
 * name, level, speed, occupation, avatar ids, creation time, a guild team count and the next-day
 * server time, and writes them into the hero's sprite data. It then reports the role login to the
 * SDK with the current server info. Spell data and role items are cleared at the end.
 */
using HKNetCore;
using DG.Tweening;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 进入主城，角色基本信息
/// </summary>
public class C100006_EnterMainCity
{
    public static void parseData()
    {
		HKDebug.Log("100006 接口下发");
        int id = HKNetWorkMessageBack.ReadInt();

        HKApplicationEvent.GameServerId_from_Server = HKNetWorkMessageBack.ReadInt();

        string nickName = HKNetWorkMessageBack.ReadString();
        int level = HKNetWorkMessageBack.ReadShort();
        float moveSpeed = HKNetWorkMessageBack.ReadFloat();
        byte occupation = HKNetWorkMessageBack.ReadByte();
        string avatarIds = HKNetWorkMessageBack.ReadString();
        long createTime = HKNetWorkMessageBack.ReadLong();
        HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().GuildTeamEnterLastNum = HKNetWorkMessageBack.ReadByte();
        long nextDayTime = HKNetWorkMessageBack.ReadLong(); //第二天服务器时间
        // When no sprite data exists for this id, a new HKHeroData is made and attached to the
        // hero. It is registered with the sprite data manager below only if the id is still
        // unknown there.
        HKHeroData heroData = (HKHeroData)HKSingletonMonoBehaviour<HKSpriteDataManager>.GetInstance().GetSpriteDataById(id);
        if (heroData == null)
        {
            heroData = new HKHeroData();
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data = heroData;
        }

        heroData.id = id;
        heroData.m_name = nickName;
        heroData.m_name_i18n = nickName;
        heroData.level = level;
        heroData.move_speed = moveSpeed;
        heroData.occupation = occupation;
        heroData.avatarid = avatarIds;
        heroData.createTime = createTime;
        HKDebug.Log("send sdk 角色创建时间 = " + heroData.createTime);
        if (HKSingletonMonoBehaviour<HKSpriteDataManager>.GetInstance().GetSpriteDataById(id) == null)
        {
            HKSingletonMonoBehaviour<HKSpriteDataManager>.GetInstance().AddSpirteData(heroData);
        }

        // The static heroId is what the login and join-game handlers send when they rejoin or
        // report to the SDK.
        HKSpriteManager.heroId = heroData.id;
        HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().SubmitExtendData(heroData.id.ToString(), heroData.m_name_i18n, heroData.level.ToString(), HKSingletonMonoBehaviour<HKServerInfoManager>.GetInstance().currServerInfo.id.ToString(), HKSingletonMonoBehaviour<HKServerInfoManager>.GetInstance().currServerInfo.name, heroData.createTime, nextDayTime, "login role");
        HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().ClearData();
        HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().clearAllItems();
    }


}
