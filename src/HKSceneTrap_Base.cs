/*
 * Holds the trap-type and target-type enums and the serializable units that describe a trap step.
 * A step can combine an animation, an effect and an audio clip. The units carry no logic; traps
 * and HKSceneTrapManage read them.
 */
using UnityEngine;

public class SceneTrapDefine {
    [System.Serializable]
    public enum TrapTypes
    {
        LoopDam,//循环触发伤害
        Trigger,//触发触发点
        RectBuff,//区域buff范围
        RepeatedlyDam,//掉血
        RepeatedShoot,
        Elevator,//电梯，跟着玩家走
        LineRepeatedlyDam,
        OnceDam,//触发一次之后就销毁。
        RangeDamShoot,

    }
    [System.Serializable]
    public enum TargetType
    {
        Friend,
        Enamy,
        All,

    }
}

[System.Serializable]
public class AnimationUnit {
    public string AnimationName;
    public RuntimeAnimatorController Controller;
    /// <summary>
    /// A delay in seconds before the animation plays.
    /// </summary>
    public float Delay = 0;
    public string NodeName;
}

[System.Serializable]
public class EffectUnit {
    public float delay;
    public string name;
    public Vector3 OffsetVector3;
    public string Node;
    /// <summary>
    /// Applied as localScale to the spawned effect. The default of one keeps the prefab's own
    /// scale.
    /// </summary>
    public Vector3 localSize = new Vector3(1, 1, 1);
}

/// <summary>
/// 音效播放对象配置
/// </summary>
[System.Serializable]
public class AudioUnit {
    public float delay;
    public string name;
    /// <summary>
    /// When true, the sound is played at a position through PlayAudioByVector3 and not through the
    /// delayed two-dimensional call.
    /// </summary>
    public bool PlayWithVector3 = false;
    public float vol = 1;
}

/// <summary>
/// boxcollider 的配置类
/// </summary>
[System.Serializable]
public class BoxColiiderUnit {
    public bool hasRigbody;
    public string Name;
    public Vector3 CenterVector3;
    public Vector3 Scale;
    /// <summary>
    /// Defaults to a trigger, so configured boxes detect overlaps without blocking movement unless
    /// this is turned off.
    /// </summary>
    public bool isTrigger = true;

}

[System.Serializable]
public class SceneTrapParamUnit {
    public AnimationUnit mAnimationUnit;
    public EffectUnit mEffectUnit;
    public AudioUnit mAudioUnit;
    /// <summary>
    /// Values of zero or below, including the default -1, mean the object is never destroyed. A
    /// positive value is the delay in seconds before it is destroyed.
    /// </summary>
    public float DelayDestory = -1;
}
