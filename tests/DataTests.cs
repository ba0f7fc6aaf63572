using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

/// <summary>
/// The data part: HKGameDataInit loads every table shipped under UnityData/Assets/Resources, one loader a tick,
/// and ends in HKDefaultSceneResCheck.GameDataInitCallBack, which sends the game on to the login scene.
/// </summary>
public class DataTests
{
    private static string DataRoot([CallerFilePath] string here = "")
    {
        return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(here), "..", "UnityData"));
    }

    [Fact]
    public void EveryLoaderRunsAndTheStartGoesOnToTheLoginScene()
    {
        string before = System.Environment.GetEnvironmentVariable("HKDataRoot");
        System.Environment.SetEnvironmentVariable("HKDataRoot", DataRoot());
        Resources.UnloadUnusedAssets();
        EngineLoop.Reset();
        // Filled once a run by the loaders, which other tests may have run already.
        HKSpritePropertyDefine.PropertyType.Clear();
        try
        {
            // The first level, with its resource check (kept still: only the callback is used) and the
            // progress bar the callback fills.
            Application.LoadLevel("HKScene_ResCheck");
            EngineLoop.RunFrame(1f / 60f);
            var resCheck = new GameObject("ResCheck").AddComponent<HKDefaultSceneResCheck>();
            resCheck.enabled = false;
            var window = new GameObject("ResouseCheckWindow").AddComponent<HKResouseCheckWindow>();
            window.enabled = false;
            window.progressbar = window.gameObject.AddComponent<UIProgressBar>();
            typeof(HKDefaultSceneResCheck).GetField("checkWindow", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(resCheck, window);

            HKSingletonMonoBehaviour<HKGameDataInit>.GetInstance().Init(null);
            for (int i = 0; i < 300 && HKSingletonMonoBehaviour<HKLoadSceneManager>.GetInstance().nextSceneName != "HKScene_Login"; i++)
            {
                EngineLoop.RunFrame(1f / 60f);
            }

            Assert.Equal("HKScene_Login", HKSingletonMonoBehaviour<HKLoadSceneManager>.GetInstance().nextSceneName);
            Assert.Equal(1f, window.progressbar.value);
            Assert.NotNull(HKSingletonMonoBehaviour<HKSceneInfoManager>.GetInstance().GetSceneInfoByName("HKScene_Login"));
        }
        finally
        {
            System.Environment.SetEnvironmentVariable("HKDataRoot", before);
            Resources.UnloadUnusedAssets();
            EngineLoop.Reset();
        }
    }
}
