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
}
