/*
 * Declares two enums: the shader kinds a keyframe can apply, with fixed values 0 through 6, and
 * the full-screen screen effect kinds.
 */
using UnityEngine;

public class HKShaderDefine
{
    public HKShaderDefine()
    {
    }

    /// <summary>
    /// keyframe中所有shader
    /// 需要按数组顺序添加，否则在KeyFrame编辑器中显示数据不一致
    /// </summary>
    public enum HKShaderType
    {
        Hit = 0,
        Forzen = 1,
        Rim = 2,
        Xihun = 3,
        Occlusion = 4,
        Dissolve = 5,
        Hightlight = 6
    }

    public enum HKScreenEffectType
    {
        GaussianBlur,          //全屏高斯模糊
        HKSE_Blur_Radial_Fast //径向模糊
    }

}
