using UnityEngine;
using System.Collections.Generic;

#if UNITY_EDITOR
using UnityEditor;
#endif

public class HKSceneConfig : ScriptableObject
{
    // fog
    [SerializeField]
    public bool fog;
    [SerializeField]
    public Color fogColor    = new Color(0.0f, 0.0f, 0.0f);
    [SerializeField]
    public FogMode fogMode   = FogMode.Linear;
    [SerializeField]
    public float fogDensity;
    [SerializeField]
    public float fogStart;
    [SerializeField]
    public float fogEnd      = 300.0f;
    [SerializeField]
    public Color ambientLight = new Color(0.0f, 0.0f, 0.0f);    //!< 环境光颜色
    [SerializeField]
    public List<Texture2D> lightMaps = new List<Texture2D>();    //!< 所有的 light map

    /// <summary>
    /// 恢复场景配置
    /// </summary>
    public void ResumeSceneConfig()
    {
        RenderSettings.fog = fog;
        RenderSettings.fogColor = fogColor;
        RenderSettings.fogDensity = fogDensity;
        RenderSettings.fogStartDistance = fogStart;
        RenderSettings.fogEndDistance = fogEnd;
        RenderSettings.fogMode = fogMode;

        LightmapData[] lightmapArray = LightmapSettings.lightmaps;
        LightmapData data = new LightmapData();
        for (int i = 0; i < lightMaps.Count; i++)
        {
            Texture2D target = lightMaps[i];
            if (null == target)
            {
                continue;
            }
            data.lightmapFar = target;
            lightmapArray[i].lightmapFar = target;
        }
        LightmapSettings.lightmaps = lightmapArray;
    }
}
