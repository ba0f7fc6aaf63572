/*
 * Standalone pickup that needs no trap config: any HKSpriteL with a matching power that is not an
 * HKHeroTurnedL can take it once. The HP mode adds a quarter of hp_max outside multi-player PVE
 * scenes and the soul mode adds 25. Dead then plays the effects and sound and always destroys the
 * object.
 */
using UnityEngine;
using static HKSpriteDefine;

/// <summary>
/// 血量玉简
/// </summary>
public class Trap_Com_HPGPAdd_Test : MonoBehaviour
{
    public HKSpritePower power = HKSpritePower.Friendly;

    public bool IsHp = true;//true  为血量增加 ,false 为怒气增加

    public Animator animator;

    public string DeadEffect;

    float max;
    public GameObject DeadPre;

    bool isDead;

    GameObject effectGameObject;

    void OnTriggerEnter(Collider _collision)
    {
        if (isDead) return;
        HKSpriteL spriteL = _collision.gameObject.GetComponent<HKSpriteL>();
        if (spriteL == null)
        {
            return;
        }
        
        if (spriteL is HKHeroTurnedL)
        {
            return;
        }
        if (spriteL.power != power)
        {
            return;
        }

        if (IsHp)
        {
            if (!HKApplicationEvent.IsInMultiPVEScene())
            {
                // The cast is applied before the division, so integer division truncates: hp_max
                // 1000 gives 250, and 1003 also gives 250.
                int addBlood = (int)spriteL.Data.hp_max / 4;
                HKDebug.LogOrange("爆符技能加血血量为："+ addBlood, "HKDEBUG");
                spriteL.AddSpriteHP(addBlood);

                GameObject mainHeroInfo = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MainHeroInfo, false);
                if (mainHeroInfo != null)
                {
                    HKHeroInfoWindow hkHeroInfoWindow = mainHeroInfo.GetComponent<HKHeroInfoWindow>();
                    hkHeroInfoWindow.PropertyUpdate();
                }
            }
        }
        else
        {
            int mp = 25;
            spriteL.Data.AddSoul(mp);
            GameObject window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.BianShenControlWindow, false);
            if (window != null)
            {
                HKUIBianShenControlWindow hkUIBianShenControlWindow = window.GetComponent<HKUIBianShenControlWindow>();
                hkUIBianShenControlWindow.UpdateInfo();
            }
        }
        Dead(spriteL);
    }

    public void Dead(HKSpriteL spriteL)
    {
        // Here the pickup effect plays in both modes, from a fixed path.
        PlayAddBloodEffect(spriteL.gameObject);
        PlayDeadEffct();
        isDead = true;
        HKAudio.Play("Sound_at_SceneTrap_JiTan_2");
        // Destroy takes effect at the end of the frame, so isDead, set earlier, guards against
        // further triggers in the same frame.
        Destroy(gameObject);
    }

    /// <summary>
    /// 播放结束特效
    /// </summary>
    public void PlayDeadEffct()
    {
        if (string.IsNullOrEmpty(DeadEffect))
        {
            return;
        }
        HKEffectDataBase effectDataBase = new HKEffectDataBase
        {
            path = DeadEffect,
            IsRelativelyCoordinate = true,
            worldRotationZero = true
        };
        HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectDataBase, gameObject);
    }

    /// <summary>
    /// 播放加血特效 
    /// </summary>
    public GameObject PlayAddBloodEffect(GameObject _go)
    {
        HKEffectDataBase effectDataBase = new HKEffectDataBase
        {
            path = "FX/BUFF/FX_UI_Buff_Xixue_02",
            effectBindPosType = EffectBindPosType.Rig_Point_Mid
        };

        return HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectDataBase, _go);
    }
}
