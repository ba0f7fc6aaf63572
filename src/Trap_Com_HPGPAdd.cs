/*
 * One-time pickup for the current hero: when the manager's Hero enters while not in its turned
 * form and with a matching power, it either restores HP (outside multi-player PVE scenes only) or
 * adds 100 soul, then refreshes the matching UI window. In multi-player PVE scenes the pickup is
 * reported to the world boss manager with config.ID and IsHp. Dead then plays effects and sound,
 * sets isDead and, if DeadPre is set, swaps this object for a fresh instance of it.
 */
using UnityEngine;
using static HKSpriteDefine;

/// <summary>
/// 血量玉简
/// </summary>
public class Trap_Com_HPGPAdd : HKTrapBase
{
    public HKSpritePower power = HKSpritePower.Friendly;

    public bool IsHp = true;//true  为血量增加 ,false 为怒气增加

    public Animator animator;

    public string DeadEffect;
    public string AddEffect;

    float max;
    public GameObject DeadPre;

    bool isDead;
    float LastTime;
    



    GameObject effectGameObject;

    public override void Init(TrapConfig _config)
    {
        base.Init(_config);
    }

    void OnTriggerEnter(Collider _collision)
    {
        // isDead blocks repeat pickups, including when no DeadPre exists and the object stays in
        // the scene.
        if (isDead) return;
        HKHeroL spriteL = _collision.gameObject.GetComponent<HKHeroL>();
        if (spriteL == null)
        {
            return;
        }
        // Other HKHeroL instances are ignored; only the manager's current Hero can pick this up.
        if (spriteL != HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero)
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
                // The amount passed is the full hp_max. In multi-player PVE scenes the HP branch
                // changes nothing locally and only the report below is sent.
                spriteL.AddSpriteHP((int)spriteL.Data.hp_max);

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
            spriteL.Data.AddSoul(100);
            GameObject window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.BianShenControlWindow, false);
            if (window != null)
            {
                HKUIBianShenControlWindow hkUIBianShenControlWindow = window.GetComponent<HKUIBianShenControlWindow>();
                hkUIBianShenControlWindow.UpdateInfo();
            }
        }

        if (HKApplicationEvent.IsInMultiPVEScene() && spriteL == HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero)
        {
            HKSingletonMonoBehaviour<HKWorldBossManager>.GetInstance().EatHotPoolToServer(config.ID, IsHp);
        }
      
        Dead(spriteL);
    }

    public void Dead(HKSpriteL spriteL)
    {
        PlayAddBloodEffect(spriteL.gameObject);
        PlayDeadEffct();
        isDead = true;
        HKAudio.Play("Sound_at_SceneTrap_JiTan_2");
        // Without DeadPre the object remains, and isDead keeps it inert. Otherwise the replacement
        // takes this position and rotation before this object is destroyed.
        if(DeadPre==null)
        {
            return;
        }
        GameObject go = Instantiate(DeadPre);
        if(go==null)
        {
            return;
        }
        go.transform.position = transform.position;
        go.transform.rotation = transform.rotation;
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
            effectBindPosType = EffectBindPosType.None,
            IsRelativelyCoordinate = true
        };
        HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectDataBase, gameObject);
    }

    /// <summary>
    /// 播放加血特效
    /// </summary>
    public GameObject PlayAddBloodEffect(GameObject _go)
    {
        // The pickup effect only plays for the HP variant, and null is returned when it is
        // skipped.
        if (string.IsNullOrEmpty(AddEffect) || !IsHp)
        {
            return null;
        }
        HKEffectDataBase effectDataBase = new HKEffectDataBase
        {
            path = AddEffect,
            effectBindPosType = EffectBindPosType.Rig_Point_Mid
        };

        return HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectDataBase, _go);
    }
}
