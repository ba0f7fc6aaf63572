/*
 * Base class for skill-slot buttons, holding the icon, cooldown ring sprites, effects and lock
 * state. Update watches the first ring's fillAmount, which other code drives, and toggles iscdOver
 * and the Shader overlay when it changes. press casts the slot's spell through the hero unless the
 * slot is locked or cooling down. For two-stage groups, the stage handler shows the follow-up
 * spell's icon and hides the ring while the first spell is in CD, and isChangeIconIng lets presses
 * through during that time.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DG.Tweening;

public class HKUISkillAttack : MonoBehaviour
{
    public UISprite icon;
    public UISprite[] cdGameobj;
    public TweenScale tweenControler;
    public GameObject Fx;
    public GameObject Fx_CdOver;
    public UISprite LockUiSprite;
    private bool unLock;
    public UILabel CdNumUiLabel;
    public bool iscdOver = true;
    public UISprite Shader;
    /// <summary>
    /// Filled by HKUISkillControlWindow.RefreshSkill. Index 0 is the first stage and index 1 the
    /// follow-up.
    /// </summary>
    public List<HKSpellDataL> skillGroup;
    protected bool isChangeIconIng = false;
    /// <summary>
    /// In this base class it is true while the button is scaled up.
    /// </summary>
    protected bool isChangeScale = false;
    private Vector3 cdOverFxScale = new Vector3(500, 500, 0);
    public void playChangeIconFx()
    {
        if (Fx == null)
        {
            return;
        }
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(Fx.GetComponent<ParticleSystem>(), true);
    }

    public void playFxCdOver()
    {
        if (this.Fx_CdOver == null)
        {
            return;
        }
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(Fx_CdOver.GetComponent<ParticleSystem>(), true);
    }

    public void HKSpellDataL_StageChangeEvent(int _spellId, HKSpellDefine.SpellStageType _stage)
    {
        // Groups with fewer than two spells ignore stage events.
        if (null == icon || this.skillGroup == null || this.skillGroup.Count < 2)
        {
            return;
        }
        HKDebug.Log("Get Skill Group = " + getSkillGroup(), "g", "HKDEBUG");
        // Trace: when the first spell enters CD, the icon switches to the follow-up and the ring
        // hides. The ring and icon are restored when the first spell reaches Spell_End, or when
        // the follow-up enters CD.
        if (_spellId == this.skillGroup[0].Data.id)
        {
            if (_stage == HKSpellDefine.SpellStageType.Spell_CD)
            {

                this.ShowOrHideCDRing(false);

                isChangeIconIng = true;
                HKIconManager.SetImage(icon, HKAtlasDefine.SKILL_ICON, this.skillGroup[1].Data.skill_icon);
            }
            else if (_stage == HKSpellDefine.SpellStageType.Spell_End)
            {
                isChangeIconIng = false;
                HKIconManager.SetImage(icon, HKAtlasDefine.SKILL_ICON, this.skillGroup[0].Data.skill_icon);
                this.ShowOrHideCDRing(true);
            }
        }
        else if (_spellId == this.skillGroup[1].Data.id)
        {
            if (_stage == HKSpellDefine.SpellStageType.Spell_CD)
            {
                isChangeIconIng = false;
                HKIconManager.SetImage(icon, HKAtlasDefine.SKILL_ICON, this.skillGroup[0].Data.skill_icon);
                this.ShowOrHideCDRing(true);
            }
        }
    }

    /**显示或隐藏 下一段技能 CD 图片*/
    private void ShowOrHideCDRing(bool _on)
    {
        // Needs two ring sprites. Shader and CdNumUiLabel are then used without null checks, and
        // the change-icon effect plays on both hide and show.
        if (null != cdGameobj && cdGameobj.Length >= 2)
        {
            if (null != cdGameobj[0])
            {
                cdGameobj[0].gameObject.SetActive(_on);
            }
            if (null != cdGameobj[1])
            {
                cdGameobj[1].gameObject.SetActive(_on);
            }

            Shader.gameObject.SetActive(_on);
            CdNumUiLabel.gameObject.SetActive(_on);
            playChangeIconFx();
        }
    }

    public void setUnLock(bool _unLock)
    {
        this.unLock = _unLock;
    }

    public bool isUnLock()
    {
        return this.unLock;
    }
    public virtual HKSpellDefine.SpellShortKey getSkillGroup()
    {
        return HKSpellDefine.SpellShortKey.None;
    }
    // Update is called once per frame
    void Update()
    { 
        // Locked slots skip cooldown tracking.
        if (!unLock)
        {
            return;
        }
        if (cdGameobj == null || cdGameobj.Length == 0)
        {
            return;
        }
        // The calls run only on transitions, because iscdOver flips each time. For example, fill
        // 0.7 with iscdOver true calls cdStart; later, fill 0 with iscdOver false calls cdOver,
        // which plays the effect once.
        if (cdGameobj[0].fillAmount != 0&& iscdOver)
        {
            cdStart();
        }
        else if(!iscdOver&&cdGameobj[0].fillAmount == 0)
        {
            cdOver();
        }
    }

    private void cdStart()
    {
        this.iscdOver = false;
        CdNumUiLabel.text = string.Empty;
        Shader.enabled=true;
    }

    private void cdOver()
    {
        CdNumUiLabel.text = string.Empty;
        playFxCdOver();
        Shader.enabled = false;
        this.iscdOver = true;
    }
    public virtual void press(GameObject obj, bool isDown)
    {
        // A release only restores the scale; it never casts.
        if (!isDown)
        {
            if (isChangeScale)
            {
                gameObject.transform.DOScaleX(1.0f, 0.1f);
                gameObject.transform.DOScaleY(1.0f, 0.1f);
                isChangeScale = false;
            }
          
            return;
        }

        if (!isUnLock())
        {
            return;
        }

        // A slot in cooldown is blocked unless its icon has been swapped to the follow-up spell.
        if (!iscdOver&&!isChangeIconIng)
        {
            return;
        }
        if (!isChangeScale)
        {
            isChangeScale = true;
            gameObject.transform.DOScaleX(1.2f, 0.1f);
            gameObject.transform.DOScaleY(1.2f, 0.1f);
        }
        // Casts through the short key that the subclass returns; the base class returns None.
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.SpellByShortKey(this.getSkillGroup());   
    }
}
