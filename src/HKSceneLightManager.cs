/*
 * Builds a per-scene lighting lookup from the HKSceneLightSetting asset and applies the matching
 * entry to the running scene. LoadSceneLightInfo indexes the entries by scene file name without
 * its extension. SetSceneRenderLightInfo loads that table on first use, then sets the ambient
 * color and the color and intensity of the light tagged HKSceneMainLight.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public class HKSceneLightManager : HKSingletonMonoBehaviour<HKSceneLightManager>
{
    // 场景光照数据缓存   <sceneName,SceneLightInfo>
    private Dictionary<string, SceneLightInfo> sceneLightInfos = new Dictionary<string, SceneLightInfo>();

    /// <summary>
    /// 加载所有的场景光照数据
    /// </summary>
    public void LoadSceneLightInfo()
    {
        // When the asset is absent, the method returns and leaves the existing cache untouched.
        HKSceneLightSetting skeLightSetting = Resources.Load<HKSceneLightSetting>("HKAsset/Light/HKSceneLightSetting");
        if (null == skeLightSetting)
        {
            return;
        }
        // Cleared only after the asset has loaded, so a reload replaces every earlier entry.
        sceneLightInfos.Clear();
        foreach (SceneLightInfo data in skeLightSetting.sceneLightInfos)
        {
            if (data == null)
            {

            }
            else
            {
                string sceneFile = data.sceneName;
                if (string.IsNullOrEmpty(sceneFile))
                {
                    continue;
                }
                // Strips folders and the extension, so "Scenes/Town.unity" becomes "Town", the
                // form the lookup below compares against the current scene name.
                string sceneName = Path.GetFileNameWithoutExtension(sceneFile);
                if (string.IsNullOrEmpty(sceneName))
                {
                    continue;
                }
                // On a duplicate scene name the first entry is kept and later ones are ignored.
                if (sceneLightInfos.ContainsKey(sceneName) == false)
                {
                    sceneLightInfos.Add(sceneName, data);
                }
            }
        }
    }

    /// <summary>
    /// 设置场景光渲染信息
    /// </summary>
    public void SetSceneRenderLightInfo()
    {
        //如果为空 则重新加载 保证所有场景的光照信息是全局的
        if (null != sceneLightInfos && sceneLightInfos.Count <= 0)
        {
            // Loads only while the cache is empty, so if the asset yields no usable entries, every
            // call tries to load again.
            LoadSceneLightInfo();
        }

        //通过场景名设置场景光渲染信息
        string sceneName = HKToolsUtil.GetCurrentSceneNameByRuntime();
        if (string.IsNullOrEmpty(sceneName))
        {
            return;
        }
        SceneLightInfo lightInfo = null;
        // A scene with no entry keeps its current lighting unchanged.
        if (sceneLightInfos.TryGetValue(sceneName, out lightInfo))
        {
            RenderSettings.ambientLight = lightInfo.renderColor;
            GameObject mainLight = GameObject.FindWithTag("HKSceneMainLight");
            // The ambient color has already been applied even when no tagged main light exists.
            if (null != mainLight)
            {
                Light light = mainLight.GetComponent<Light>();
                if (null != light)
                {
                    light.color = lightInfo.mainLightColor;
                    light.intensity = lightInfo.mainLightIntensity;
                }
            }
        }
    }
}
