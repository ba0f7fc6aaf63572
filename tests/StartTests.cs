using System.Net;
using System.Net.Http;
using GameServer;
using UnityEngine;
using Xunit;
using static TestGame;

/// <summary>
/// The start as the example drives it: its level table fills the first level, whose HKDefaultSceneResCheck opens
/// the resource-check window and starts the check.
/// </summary>
public class StartTests
{
    [Fact]
    public void TheFirstLevelOpensTheResourceCheckWindow()
    {
        // The check's requests go to a closed local port: they fail at once, and the check asks to retry.
        Offline(() =>
        {
            Levels.Start();
            for (int i = 0; i < 300 && UnityEngine.Object.FindObjectOfType(typeof(HKCommonDialogWindow)) == null; i++)
            {
                System.Threading.Thread.Sleep(10);
                EngineLoop.RunFrame(1f / 30f);
            }

            Assert.Equal(Levels.First, Application.loadedLevelName);
            HKResouseCheckWindow window = HKUIManager.GetInstance().GetWindow<HKResouseCheckWindow>(HKUIDefine.WindowType.ResouseCheckWindow);
            Assert.True(window.IsOpen);
            Assert.True(window.lable.gameObject.activeInHierarchy);
            Assert.NotEqual("", window.lable.text);
        });
    }

    // A bundle that the version lists but the web server doesn't have (404): the download asks to go on or quit.
    [Fact]
    public void ABundleTheServerLacksAsksToGoOn()
    {
        WebServer web = new WebServer(0, new World(), 9000);
        web.Start();
        Offline(() =>
        {
            HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + web.Port);
            MakeRoots();
            HKResCheckManager check = HKSingletonMonoBehaviour<HKResCheckManager>.GetInstance();
            check.downloadList.Clear();
            check.downloadList.Add(new HKAssetContentItem { bundleName = "Gone", kind = ResKind.Scene, MD5 = "0" });
            check.DownloadAndDecompress(null);
            HKCommonDialogWindow dialog = null;
            PumpUntil(() => (dialog = (HKCommonDialogWindow)UnityEngine.Object.FindObjectOfType(typeof(HKCommonDialogWindow))) != null, 5000, true);
            Assert.NotNull(dialog);
            Assert.Contains("您要继续下载么", dialog.txt.text);
        });
    }
}
