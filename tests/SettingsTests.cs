using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The settings window against the server stand-in: the music and quality chosen on the system page are kept in
/// PlayerPrefs and checked again when the window opens anew; a gift code typed there brings its potions into the bag
/// and the answer shows as a tip.
/// </summary>
public class SettingsTests : IDisposable
{
    private static readonly string[] Keys = { "BgmVolume", "GameQuality" };

    private readonly SocketServer server = new SocketServer(0, new World());

    private readonly string oldRoot = Environment.GetEnvironmentVariable("HKDataRoot");

    public SettingsTests()
    {
        Environment.SetEnvironmentVariable("HKDataRoot", DataRoot());
        EngineLoop.Reset();
        HKMsgPressDefine.getInstance().init();
        server.Start();
        Array.ForEach(Keys, PlayerPrefs.DeleteKey);
    }

    private static string DataRoot([CallerFilePath] string here = "")
    {
        return Path.Combine(Path.GetDirectoryName(here), "..", "UnityData");
    }

    public void Dispose()
    {
        Array.ForEach(Keys, PlayerPrefs.DeleteKey);
        HKNetManager.GetInstance().closeServer();
        server.Stop();
        HKEventSystem.getInstance().init();
        EngineLoop.Reset();
        Environment.SetEnvironmentVariable("HKDataRoot", oldRoot);
    }

    // The game's frames, with the server's replies dispatched, until the condition holds or 5 s pass.
    private static void RunUntil(Func<bool> done)
    {
        var clock = Stopwatch.StartNew();
        while (!done() && clock.ElapsedMilliseconds < 5000)
        {
            HKNetManager.GetInstance().Update();
            EngineLoop.RunFrame(0.02f);
            Thread.Sleep(10);
        }
    }

    private static int Potions()
    {
        return HKRoleItemManager.GetInstance().getItems().Values.Where(i => i.itemModelId == 30001).Sum(i => i.num);
    }

    [Fact]
    public void SettingsAreKeptAndReadBackAndAGiftCodeFillsTheBag()
    {
        Role me;
        lock (server.World)
        {
            server.World.SignIn("a").Roles.Add(me = server.World.NewRole("甲", 100, 0));
        }
        HKSingletonMonoBehaviour<HKTipMsgDataManager>.GetInstance().LoadAllData(null);
        // Kept across the city's level load, as the first level keeps them.
        new GameObject("HKUI Root(2D)").AddComponent<UIRoot>().gameObject.AddComponent<HKDontDestroy>();
        new GameObject("HKUIPool").AddComponent<HKDontDestroy>();
        new GameObject("HKDialogUI Root(2D)").AddComponent<HKDontDestroy>();
        new GameObject("HKUI Root_Front(2D)").AddComponent<HKDontDestroy>();
        Assert.Equal(0, HKNetManager.GetInstance().ConnectServer("127.0.0.1", server.Port));
        HKRequestManager.getInstance().reqLoginAccount("a", "secret");
        RunUntil(() => HKAccountData.GetInstance().AccountName == "a");
        HKSpriteManager.GetInstance().HeroEnterMap(Vector3.zero);
        HKRequestManager.getInstance().reqJoinGame(me.Id);
        RunUntil(() => Potions() > 0);
        int potions = Potions();
        // The city's level loads; a tip within 0.6 s of the start waits behind the last one, and the tips' first frame
        // drops what waits.
        RunUntil(() => Time.time > 1f);

        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        var window = HKUIManager.GetInstance().OpenWindow<HKUIGameSetting_Main>(HKUIDefine.WindowType.GameSettingWindow);
        UICamera.Tap(window.transform.Find("Menu/System").gameObject);
        var system = (HKUIGameSetting_SystemWindow)window.Windows[0];
        Assert.True(system.BGMToggles[2].value);
        UICamera.Tap(system.BGMToggles[1].gameObject);
        UICamera.Tap(system.EffectToggles[1].gameObject);
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("BgmVolume"));
        Assert.Equal("Medium", PlayerPrefs.GetString("GameQuality"));

        UICamera.Tap(window.transform.Find("Close").gameObject);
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
}
