using System;
using System.IO;
using System.Net;
using System.Net.Http;
using UnityEngine;
using Xunit;

/// <summary>
/// The start as the example drives it: its level table fills the first level, whose HKDefaultSceneResCheck opens
/// the resource-check window and starts the check.
/// </summary>
public class StartTests
{
    [Fact]
    public void TheFirstLevelOpensTheResourceCheckWindow()
    {
        string repo = Path.GetDirectoryName(typeof(StartTests).Assembly.Location);
        while (!File.Exists(Path.Combine(repo, "HKGame.sln")))
        {
            repo = Path.GetDirectoryName(repo);
        }
        string oldRoot = Environment.GetEnvironmentVariable("HKDataRoot");
        IWebProxy oldProxy = HttpClient.DefaultProxy;
        Environment.SetEnvironmentVariable("HKDataRoot", Path.Combine(repo, "UnityData"));
        // The check's requests go to a closed local port: they fail at once, and the check asks to retry.
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:9");
        try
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
        }
        finally
        {
            EngineLoop.Reset();
            EngineLoop.levelLoaded = null;
            HttpClient.DefaultProxy = oldProxy;
            Environment.SetEnvironmentVariable("HKDataRoot", oldRoot);
        }
    }
}
