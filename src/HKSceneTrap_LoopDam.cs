/*
 * Damages, at a fixed interval, every hero or sprite object inside this trap's trigger once Play
 * has switched the trap on. It also repeats a sound and an effect, each on its own timer. The
 * trigger callbacks keep spriteLs up to date, and Update handles all the timing.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
///     每间隔x时间进行伤害
/// </summary>
public class HKSceneTrap_LoopDam : HKSceneTrapBase
{
    public float SpanTime; // 伤害间隔时间
    public AudioUnit AudioItem; //音效节点
    public EffectUnit effectUnit; //特效节点

    private float LastEffctTime; // 上一 次播放特效的时间
    private float LastAttackTime; // 上次伤害时间
    private bool isCanAttack; // 这个机关能不能攻击
    private float LastAudioTime; // 上次播放音效的时间

    private List<GameObject> spriteLs = new List<GameObject>(); // 当前碰撞器里面进来的游戏物体

    public override void Play()
    {
        isCanAttack = true;
    }

    private void Update()
    {
        if (isCanAttack)
        {
            // 播放音效
            if (AudioItem != null && Time.time - LastAudioTime > AudioItem.delay)
            {
                // The unit's delay serves as the repeat interval, so a delay of 2 replays the
                // sound about every 2 s.
                PlayAudio(AudioItem);
                LastAudioTime = Time.time;
            }
            // 播放特效
            if (effectUnit != null && Time.time - LastEffctTime > effectUnit.delay)
            {
                PlayEffect(effectUnit);
                LastEffctTime = Time.time;
            }

            // 攻击
            if (Time.time - LastAttackTime > SpanTime)
            {
                foreach (GameObject go in spriteLs)
                {
                    mAction(go, () =>
                    {
                        LastAttackTime = Time.time;
                    });
                }
            }
        }
    }

    public override void OnHKTriggerEnter(GameObject from, Collider _collider = null)
    {
        if (!spriteLs.Contains(_collider.gameObject))
        {
            int layer = _collider.gameObject.layer;
            if (layer == LayerMask.NameToLayer("HKHeroLayer") || layer == LayerMask.NameToLayer("HKSpriteLayer"))
            {
                spriteLs.Add(_collider.gameObject);
            }
        }
    }

    public override void OnHKTriggerExit(GameObject from, Collider _collider = null)
    {
        // Exit removes the object whatever its layer.
        if (spriteLs.Contains(_collider.gameObject))
        {
            spriteLs.Remove(_collider.gameObject);
        }
    }
}
