/*
 * Enters the experience scene against the repository's UnityData folder and steps frames until the
 * create-name window opens. The test builds the UI roots and places the hero before entering the
 * scene. It puts back the HKDataRoot variable and resets the engine loop in finally, even when the
 * assertion fails.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The experience level after role creation: entering it loads its level, whose trap 37 opens the name window.
/// </summary>
public class ExperienceTests
{
    [Fact]
    public void TheExperienceLevelEndsInTheNameWindow()
    {
        string repo = Path.GetDirectoryName(typeof(ExperienceTests).Assembly.Location);
        // Walks up from the test assembly's folder to the first one holding HKGame.sln, so the
        // assembly must sit somewhere below that folder.
        while (!File.Exists(Path.Combine(repo, "HKGame.sln")))
        {
            repo = Path.GetDirectoryName(repo);
        }
        // The old value, which may be null, is kept so finally can restore it for later tests.
        string oldRoot = Environment.GetEnvironmentVariable("HKDataRoot");
        Environment.SetEnvironmentVariable("HKDataRoot", Path.Combine(repo, "UnityData"));
        try
        {
            Application.LoadLevel("HKScene_Experience");
            EngineLoop.RunFrame(0.05f);
            new GameObject("HKUI Root(2D)").AddComponent<UIRoot>();
            new GameObject("HKUIPool");
            new GameObject("HKDialogUI Root(2D)");
            new GameObject("HKUI Root_Front(2D)");
            HKSpriteManager.GetInstance().HeroEnterMap(Vector3.zero);

            new HKScene_Experience { sceneName = "HKScene_Experience" }.EnterScene();
            // 120 frames of 0.05 s give the level up to six simulated seconds to open the window.
            // The loop stops as soon as the window is open.
            for (int i = 0; i < 120 && !HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.CreateNameWindow); i++)
            {
                EngineLoop.RunFrame(0.05f);
            }
            Assert.True(HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.CreateNameWindow));
        }
        finally
        {
            EngineLoop.Reset();
            Environment.SetEnvironmentVariable("HKDataRoot", oldRoot);
        }
    }
}
