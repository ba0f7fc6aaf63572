using System;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The settings window against the server stand-in, opened from the city's Pause button on its system page: the music and
/// quality chosen there are kept in PlayerPrefs and checked again when the window opens anew, after its close has brought
/// back the city's windows and the joystick; a gift code typed there brings its potions into the bag and the answer shows
/// as a tip.
/// </summary>
public class SettingsTests : TestGame
{
    private static readonly string[] Keys = { "BgmVolume", "GameQuality" };

    public SettingsTests()
    {
        Array.ForEach(Keys, PlayerPrefs.DeleteKey);
    }

    public override void Dispose()
    {
        Array.ForEach(Keys, PlayerPrefs.DeleteKey);
        base.Dispose();
    }

    private static int Potions()
    {
        return HKRoleItemManager.GetInstance().getItems().Values.Where(i => i.itemModelId == 30001).Sum(i => i.num);
    }

    [Fact]
    public void SettingsAreKeptAndReadBackAndAGiftCodeFillsTheBag()
    {
        try
        {
            Role me = NewRole();
            // In the city as its level opens it: the roots kept across the level load, as the first level keeps them.
            JoinCity(me);
            // The day's sign-in window, which the city opens first, closed.
            RunUntil(() => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.SignInWindow));
            HKUIManager.GetInstance().CloseWindow(HKUIDefine.WindowType.SignInWindow);
            RunUntil(() => Potions() > 0);
            int potions = Potions();
            // A tip within 0.6 s of the start waits behind the last one, and the tips' first frame drops what waits.
            RunUntil(() => Time.time > 1f);

            // The city's Pause button closes every window and opens the settings.
            UICamera.Tap(HKUIManager.GetInstance().GetWindow(HKUIDefine.WindowType.MainHeroInfo).transform.Find("TopRight/Pause").gameObject);
            RunUntil(() => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.GameSettingWindow));
            var window = HKUIManager.GetInstance().GetWindow<HKUIGameSetting_Main>(HKUIDefine.WindowType.GameSettingWindow);
            Assert.False(HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.MainCity));
            // It opens on its first page, the system settings.
            var system = (HKUIGameSetting_SystemWindow)window.Windows[0];
            RunUntil(() => system.gameObject.activeSelf);
            Assert.True(window.transform.Find("Menu/System").GetComponent<UIToggle>().value);
            Assert.True(system.BGMToggles[2].value);
            UICamera.Tap(system.BGMToggles[1].gameObject);
            UICamera.Tap(system.EffectToggles[1].gameObject);
            Assert.Equal(0.5f, PlayerPrefs.GetFloat("BgmVolume"));
            Assert.Equal("Medium", PlayerPrefs.GetString("GameQuality"));

            // Its close brings back the city's windows, the joystick too.
            UICamera.Tap(window.transform.Find("Close").gameObject);
            Assert.True(HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.MainCity) && HKJoystickManager.GetInstance().isOpen());
            window = HKUIManager.GetInstance().OpenWindow<HKUIGameSetting_Main>(HKUIDefine.WindowType.GameSettingWindow);
            UICamera.Tap(window.transform.Find("Menu/System").gameObject);
            system = (HKUIGameSetting_SystemWindow)window.Windows[0];
            Assert.True(system.BGMToggles[1].value && !system.BGMToggles[2].value);
            Assert.True(system.EffectToggles[1].value);

            Assert.True(system.SomeWindowObj.activeSelf);
            system.transform.Find("CdKey/Input").GetComponent<UIInput>().value = "welcome";
            UICamera.Tap(system.transform.Find("CdKey/Commit").gameObject);
            Func<bool> tip = () => UnityEngine.Object.FindObjectsOfType<HKMsgTipsWindow>().SelectMany(w => w.GetComponentsInChildren<UILabel>()).Any(l => (l.text ?? "").Contains("兑换成功"));
            RunUntil(tip);
            Assert.True(tip());
            Assert.Equal(potions + 5, Potions());
        }
        finally
        {
            EngineLoop.levelLoaded = null;
            Resources.UnloadUnusedAssets();
            HKSpritePropertyDefine.PropertyType.Clear();
        }
    }

    [Fact]
    public void AHidingSwitchOnTheSystemPageTurnsOffAgain()
    {
        try
        {
            PlayerPrefs.DeleteKey("isHideXueTiao");
            JoinCity(NewRole());
            RunUntil(() => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.SignInWindow));
            HKUIManager.GetInstance().CloseWindow(HKUIDefine.WindowType.SignInWindow);
            UICamera.Tap(HKUIManager.GetInstance().GetWindow(HKUIDefine.WindowType.MainHeroInfo).transform.Find("TopRight/Pause").gameObject);
            RunUntil(() => HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.GameSettingWindow));
            var system = (HKUIGameSetting_SystemWindow)HKUIManager.GetInstance().GetWindow<HKUIGameSetting_Main>(HKUIDefine.WindowType.GameSettingWindow).Windows[0];
            RunUntil(() => system.gameObject.activeSelf);

            // Checking the health-bar switch hides the bars; unchecking it shows them again.
            UICamera.Tap(system.Toggles[1].gameObject);
            Assert.True(HKCommondSetting.IsHideXueTiao);
            UICamera.Tap(system.Toggles[1].gameObject);
            Assert.False(HKCommondSetting.IsHideXueTiao);
        }
        finally
        {
            PlayerPrefs.DeleteKey("isHideXueTiao");
            EngineLoop.levelLoaded = null;
            Resources.UnloadUnusedAssets();
            HKSpritePropertyDefine.PropertyType.Clear();
        }
    }
}
