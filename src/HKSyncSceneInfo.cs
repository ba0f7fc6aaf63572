using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 同步场景策划和活动配置的信息
/// </summary>
[Serializable]
public class HKSyncSceneInfo : ScriptableObject
{
    //导出的Obj信息
    public UnityEngine.Object sceneObj;
    //FX
    public UnityEngine.Object fxObj;
    //贴图
    public UnityEngine.Object greaObj;

    public bool isFog = false; //雾信息
    public Color fogColor;  //雾的颜色信息
    /// <summary>
    /// Linear fog uses fogStart and fogEnd; the exponential modes use fogDensity instead.
    /// </summary>
    public FogMode fogMode; //雾的模式
    public float fogDensity;    //雾的密度
    /// <summary>
    /// Linear mode only: fog rises from fogStart to full at fogEnd.
    /// </summary>
    public float fogStart;  //雾的开始距离
    public float fogEnd;    //雾的结束距离   

    /// <summary>
    /// 烘焙纹理
    /// </summary>
    public List<Texture2D> lightMaps = new List<Texture2D>();
}
