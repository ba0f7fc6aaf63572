using UnityEngine;

/// <summary>
/// Internal, so only code in the same assembly can see it. It covers both spells the client sends
/// and spells the server pushes.
/// </summary>
internal interface HKISpellByNet
{
    /// <summary>
    /// 服务器主动推送的技能
    /// </summary>
    int SpellNextIdByServer { get; set; }

    /// <summary>
    /// 服务器主动推送的技能目标ID
    /// </summary>
    string TargetIdByServer { get; set; }

    /// <summary>
    /// 攻击时朝向
    /// </summary>
    float SelfAngleY { get; set; }

    /// <summary>
    /// 发送协议的下一技能等级
    /// </summary>
    int NextSpellLevelByServer { get; set; }


    /// <summary>
    ///  主动发送的技能
    /// </summary>
    void NetMessage_PlaySpell(int _spellId, HKSpriteL _target , float _angle);

    /// <summary>
    /// 服务器通知 锁定目标
    /// </summary>
    void PlaySpellByServerTarget(int _spellId, HKSpriteL _target,float _angle);
}
