using System.Reflection;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The dice dungeon (梅罗密室) against the server stand-in: reached from the 秘境探险 group's card, its window shows the room
/// and the dice left (101601), refuses a die to buy at VIP 0, enters (101602: the 20 cells and the first number), and a
/// throw (101603) moves by that number, pays a die and queues the next number.
/// </summary>
public class QueRomitTests : TestGame
{
    [Fact]
    public void TheWindowShowsTheDiceAndAThrowMovesByTheNumberGiven()
    {
        if (HKSpritePropertyDefine.PropertyType.Count == 0)
        {
            HKSpritePropertyDefine.InitProperty(null);
        }
        Role me = NewRole(occupation: 0);
        HKModuleOpenManager.GetInstance().LoadAllData(null);
        HKVipDataManager.GetInstance().LoadAllData(null);
        HKSpriteManager.heroId = me.Id;
        JoinGame(me, () => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.MainCity), true);
        RunUntil(() => Time.time > 1f);
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        HKEventSystem.getInstance().OnMenuBtnClick(HKModuleDefine.moduleType.TanXian);
        var group = HKUIManager.GetInstance().GetWindow<JingJiChangWindow>(HKUIDefine.WindowType.JingJiChangWindow);
        UICamera.Tap(group.CardRoot.transform.FindChild("45").gameObject);
        var city = HKUIManager.GetInstance().GetWindow<HKUIQueRomitCityWindow>(HKUIDefine.WindowType.QueromitCityWindow);
        RunUntil(() => city.DiceNum.Value.text == "2");
        Assert.Equal("1", city.CurrentLevel.Value.text);
        Assert.Equal("2", city.DiceNum.Value.text);

        city.OnBuyDice();
        Assert.Contains("今日购买次数已用尽", HKDialogTools.GetInstance().buySpConfirmUI.msgLabel.text);

        QueRomitManager dungeon = QueRomitManager.GetInstance();
        city.OnEnterButton();
        RunUntil(() => dungeon.Map.Nodes.Count == 20);
        Assert.Equal(3, dungeon.Map.NextNumber);
        dungeon.Map.CurrentIndex += dungeon.Map.NextNumber;
        HKRequestManager.getInstance().reqApplayQueRomitDice(0);
        RunUntil(() => dungeon.Map.NextNumber == 4);
        Assert.Equal(3, dungeon.Map.CurrentNumber);
        Assert.Equal(3, me.QrIndex);
        Assert.Equal(1, dungeon.Map.RemainingNumber);
        dungeon.Map = null;
        // The dungeon's level load, begun by the map and left unfinished here, would turn the next test's away.
        typeof(HKLoadSceneManager).GetField("IsLoadSceneProgress", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
    }
}
