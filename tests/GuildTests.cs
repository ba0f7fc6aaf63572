using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The guild against the server stand-in: a name typed in the create window makes the guild (an empty one is refused
/// there); the manage window lists its member and, in the guild list tab, the guild.
/// </summary>
public class GuildTests : TestGame
{
    [Fact]
    public void AGuildCreatedInTheWindowIsListedWithItsMember()
    {
        Role me = NewRole();
        if (HKSpritePropertyDefine.PropertyType.Count == 0)
        {
            HKSpritePropertyDefine.InitProperty(null);
        }
        HKGuildUpManager.GetInstance().LoadAllData();
        HKGuildFuliUpManager.GetInstance().LoadAllData();
        HKSpriteManager.heroId = me.Id;
        JoinGame(me, () => HKGameParam.guild_create_diamond > 0 && HKSpriteManager.GetInstance().Hero.Data.GetAllDiamond() > 0);
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKGuildGetWindow get = HKUIManager.GetInstance().OpenWindow<HKGuildGetWindow>(HKUIDefine.WindowType.GuildGetWindow);
        EngineLoop.RunFrame(0.033f);
        UICamera.Tap(get.m_GuildCreatWin.btnCreate.gameObject);
        get.m_GuildCreatWin.inputName.value = "星辰";
        UICamera.Tap(get.m_GuildCreatWin.btnCreate.gameObject);
        HKGuildNetData guild = HKGuildNetData.GetInstance();
        RunUntil(() => guild.guildId > 0);
        Assert.Equal("星辰", guild.guildName);
        Assert.Equal(0, guild.place);
        lock (server.World)
        {
            Assert.Single(server.World.Guilds);
            Assert.Equal(30, me.Diamond);
        }

        HKGuildManageWindow manage = HKUIManager.GetInstance().OpenWindow<HKGuildManageWindow>(HKUIDefine.WindowType.GuildManageWindow);
        RunUntil(() => manage.m_GuildDetailsWin.table.transform.childCount == 1);
        Assert.Equal("会长", manage.m_GuildDetailsWin.table.transform.GetChild(0).GetComponent<HKGuildDetailItem>().labelPlace.text);
        UICamera.Tap(manage.leftMenuList[3]);
        RunUntil(() => manage.guildRankWin.m_wrap.getItemList().Count == 1);
        Assert.Equal("星辰", ((HKGuildApplicationItem)manage.guildRankWin.m_wrap.getItemList()[0]).labelName.text);
        guild.ResetGuildInfo();
    }
}
