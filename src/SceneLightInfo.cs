using System;
using UnityEngine;

//场景光照数据配置  HKAsset/HKSceneLightSetting
[Serializable]
public class SceneLightInfo 
{
    /// <summary>
    /// May be a path with an extension; only the file name without extension is used as the key.
    /// </summary>
    public string sceneName;                //场景文件名
    public Color renderColor;               //场景渲染色
    public Color mainLightColor;            //场景主光颜色，针对默认Skybox  shader 默认材质生效 并支持影子
    public float mainLightIntensity;        //场景主光亮度 影响模型
}
