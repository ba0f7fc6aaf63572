/*
 * Fight window that holds the skill buttons. RefreshSkill maps each button by its short key, loads
 * the hero's spell group for it and sets its lock state, icon and cooldown display. When a
 * joystick is connected and exactly five buttons exist, Update maps gamepad keys to fixed indices
 * in skillsObject. The static getSkillCd finds this window through the UI manager and returns the
 * button for a key. The window also registers with the guide manager, and its guide callbacks only
 * log.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class HKUISkillControlWindow : HKUIWindowBase,HKGuideCommpant {

    public HKUISkillAttack[] skillsObject;
    /// <summary>
    /// One button per short key. Add throws if two buttons return the same key, for example two
    /// buttons both returning None.
    /// </summary>
    private Dictionary<HKSpellDefine.SpellShortKey, HKUISkillAttack> skillMap = new Dictionary<HKSpellDefine.SpellShortKey, HKUISkillAttack>();

	// Use this for initialization
	void Start () {
        HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().Register(this, this.gameObject,this.GetType().FullName);
        RefreshSkill();
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetJoystickNames().Length <= 0 || string.IsNullOrEmpty(Input.GetJoystickNames()[0]))	{
            return;
        }
        // The index mapping below assumes exactly five buttons.
        if (skillsObject.Count() != 5){
            return;
        }
        // Button0 sends both down and up, so index 2 gets the full tap or long-press handling. The
        // other buttons send a single down press on key release, with no matching release call.
        if (Input.GetKeyDown(KeyCode.JoystickButton0)){
            skillsObject[2].press(skillsObject[2].gameObject,true);
        }
        if (Input.GetKeyUp(KeyCode.JoystickButton0)){
            skillsObject[2].press(skillsObject[2].gameObject,false);
            HKDebug.Log("A", "g", "HKDEBUG");
        }
        if (Input.GetKeyUp(KeyCode.JoystickButton1)){
            skillsObject[4].press(skillsObject[4].gameObject,true);
            HKDebug.Log("B", "g", "HKDEBUG");
        }
        if (Input.GetKeyUp(KeyCode.JoystickButton2)){
            skillsObject[3].press(skillsObject[3].gameObject,true);
            HKDebug.Log("X", "g", "HKDEBUG");
        }
        if (Input.GetKeyUp(KeyCode.JoystickButton3)){
            skillsObject[1].press(skillsObject[1].gameObject,true);
            HKDebug.Log("Y", "g", "HKDEBUG");
        }
        if (Input.GetKeyUp(KeyCode.JoystickButton4)){
            skillsObject[0].press(skillsObject[0].gameObject,true);
        }
        
    }
    public override void OnOpen()
    {
        HKHeroL hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
        if (hero != null)
        {
            // Broadcasts event 1063 with the hero's occupation cast to HKPlayerState, and only
            // when a hero exists.
            HKEventSystem.getInstance().broadcastEvent(1063, (HKSpriteDefine.HKPlayerState)hero.Data.occupation);
        }
        base.OnOpen();
    }

    public override void OnClose()
    {
        // Sends a release to index 2 so that a held press ends when the window closes. For
        // HKUINormalAttack this cancels the repeating cast.
        skillsObject[2].press(skillsObject[2].gameObject, false);
        base.OnClose();
    }

    public void RefreshSkill()
    {
        skillMap.Clear();
        foreach (HKUISkillAttack ui in skillsObject)
        {
            skillMap.Add(ui.getSkillGroup(),ui);
            HKSpellDefine.SpellShortKey type = ui.getSkillGroup();
            // A null first spell marks the slot as locked. Hero is used here without the null
            // check that OnOpen has.
            HKSpellDataL skillL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.GetFirtSpellByGroupIndex(type);
            if (skillL!=null)
            {
                ui.skillGroup=
                HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.GetSpellGroupByGroupIndex(type);
                HKDebug.Log("====spel short key = "+type, "g", "HKDEBUG");
                for (int i = 0; i < ui.skillGroup.Count;i++)
                {
                    HKSpellDataL tempL = ui.skillGroup[i];
                    if (tempL != null)
                    {
                        HKDebug.Log("====spell data l = " + tempL.Data.id, "g", "HKDEBUG");
                    }
                }
                ui.setUnLock(true);
                HKIconManager.SetImage(ui.icon, HKAtlasDefine.SKILL_ICON, skillL.Data.skill_icon);
                if (ui.LockUiSprite!=null)
                {
                    ui.LockUiSprite.gameObject.SetActive(false);
                }
            }
            else
            {
                ui.setUnLock(false);
                HKIconManager.SetImage(ui.icon, HKAtlasDefine.COMMON_ICON, "UI_Icon_Skill_Gary");
                if (ui.LockUiSprite != null)
                {
                    ui.LockUiSprite.gameObject.SetActive(true);
                }
            }

            //修正CD 第一次进来CD图片显示错误
            if(null != ui.cdGameobj && ui.cdGameobj.Length ==2){
                ui.cdGameobj[0].fillAmount = 0;
                ui.cdGameobj[1].fillAmount = 0;
            }
            
            ui.CdNumUiLabel.text = string.Empty;
        }
    }

    /// <summary>
    /// 获取当前状态下一段技能CD状态
    /// </summary>
    public static HKUISkillAttack getSkillCd(HKSpellDefine.SpellShortKey _type)
    {
        // Returns null when the FightButton window is missing or the key is unmapped. The
        // GetComponent result is used without a null check.
        GameObject fightButtonWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.FightButton);
        if (fightButtonWindow == null)
            return null;
        HKUISkillControlWindow skillWindow = fightButtonWindow.GetComponent<HKUISkillControlWindow>();
        HKUISkillAttack attack;
        if (skillWindow.skillMap.TryGetValue(_type, out attack) && attack != null)
        {
            return attack;
        }

        return null;
    }


    public void GuideProgress(HKGuideBaseData _baseData)
    {
        if (_baseData!=null)
        {
            // Only the first guide step logs anything.
            if (_baseData.sequence == 1)
            {
                HKDebug.LogOrange("引导第一步。。。。", "HKDEBUG");
            }
        }
    }

    public void GuideClear()
    {
        HKDebug.Log("引导完毕，处理后续事件", "g", "HKDEBUG");
    }

    public string GetInstanceName()
    {
        return this.GetType().FullName;
    }
}
