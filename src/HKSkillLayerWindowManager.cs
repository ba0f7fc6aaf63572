/*
 * Runs the skill window, which has two tabs. The first menu entry is the active-spell layer and
 * the second is the passive layer. Awake wires the back button and every menu entry to their
 * handlers, and OnOpen always selects the first entry. SetLayer switches the visible layer, moves
 * the selection marker and refreshes the red-dot hints through UpdateToggleButton. The window also
 * registers with the guide manager under its full type name, the same string that GetInstanceName
 * returns.
 */
using System.Collections.Generic;
using UnityEngine;


public class HKSkillLayerWindowManager : HKUIWindowBase,HKGuideCommpant
{
    public GameObject m_SpellLayer;                   //法术层
    public GameObject m_PassiveLayer;                   //被动层
    public UIButton m_backButton;
    public UISprite m_selectFlagSprite;						//上层切换标识
	public UILabel m_selectFalgNameLabel;					//当前对应的名称
	public UILabel m_titleNameLabel;
    public ParticleSystem m_successParticle;                //升级成功
    public ParticleSystem m_tupoParticle;                //升级成功-突破
    public List<GameObject> m_menuLit = new List<GameObject>();		//上层菜单列表


    void Awake()
    {
        EventDelegate.Add(m_backButton.onClick, BackMainCity);

        foreach (var go in m_menuLit)
        {
            UIEventListener.Get(go).onClick += SetLayer;
        }
    }

    void Start()
    {
        HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().Register(this, gameObject, GetType().FullName);
    }

	/// <summary>
	/// MenuAction has an empty body, so opening the window only selects the first tab and clears
	/// the skill-module menu tips.
	/// </summary>
	public override void OnOpen()
	{
		SetLayer(m_menuLit[0]);
		MenuAction();
        HKSingletonMonoBehaviour<HKMenuButtonTipsManager>.GetInstance().RemoveTipsByType(HKModuleDefine.moduleType.Skill);
	}

    /// <summary>
    /// Plays the upgrade sound, then one of two particle effects: the breakthrough effect when
    /// _tupoSuccess is true, otherwise the plain success effect.
    /// </summary>
    public void UpgradeSuccess(bool _tupoSuccess)
    {
		HKAudio.Play("Sound_UI_UpgradeLevel");
        if (_tupoSuccess)
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(m_tupoParticle, false, false);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(m_tupoParticle);
        }
        else
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(m_successParticle, false, false);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(m_successParticle);
        }
    }

	void MenuAction()
	{

	}

    //设置层级
    void SetLayer(GameObject _gameObject)
    {
		HKAudioCommon.playSelected();
		if (_gameObject.name == "Button_Passive")
		{
			bool isopen = HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.BeiDongSkillUpgrade, true);
			if(!isopen)
			{
				return;
			}
		}

        m_SpellLayer.SetActive(false);
        m_PassiveLayer.SetActive(false);
        // The marker is reparented under the chosen button and centred on it.
        m_selectFlagSprite.transform.parent = _gameObject.transform;
        m_selectFlagSprite.transform.localPosition = Vector3.zero;

        if (_gameObject.name == "Button_Spell")
        {
			m_selectFalgNameLabel.text = HKI18NDefine.Translate_66;
			m_titleNameLabel.text = HKI18NDefine.Translate_23;
            m_SpellLayer.SetActive(true);
        }

        if (_gameObject.name == "Button_Passive")
        {
			m_selectFalgNameLabel.text = HKI18NDefine.Translate_67;
			m_titleNameLabel.text = HKI18NDefine.Translate_24;
            m_PassiveLayer.SetActive(true);
        }

        // Every child sprite named "Sprite_Icon" is hidden on the selected entry and shown on all
        // other entries.
        foreach (var go in m_menuLit)
        {
            UISprite[] uiSprites = go.GetComponentsInChildren<UISprite>();
            foreach (var uisprite in uiSprites)
            {
                if (uisprite.name == "Sprite_Icon")
                {
                    if (_gameObject.Equals(go))
                    {
                        uisprite.enabled = false;
                    }
                    else
                    {
                        uisprite.enabled = true;
                    }
                }
            }
        }

		UpdateToggleButton();

    }

    /// <summary>
    /// Red dots are matched by the name "Sprite_RedPoint". Entry 0 lights when spell or inlay work
    /// is pending, and entry 1 when passive work is pending; any further entries are left
    /// untouched.
    /// </summary>
    public void UpdateToggleButton()
    {
		GameObject tempgameObject = null;
		UISprite[] tempuiSprites = null;
		bool passVar = HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().TodoWithPassive();
		bool spellVar = HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().TodoWithSpell();
		bool insertSpellVar = HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().TodoWithInlaySpell();
		for (int i = 0; i < m_menuLit.Count; ++i)
		{
			tempgameObject = m_menuLit[i];
			tempuiSprites = tempgameObject.GetComponentsInChildren<UISprite>();
			foreach (var uisprite in tempuiSprites)
			{
				if (uisprite.name == "Sprite_RedPoint")
				{
					if (i == 0)
					{
						if (spellVar || insertSpellVar)
						{
							uisprite.enabled = true;
						}
						else
						{
							uisprite.enabled = false;
						}
					}
					else if (i == 1)
					{
						uisprite.enabled = passVar;
					}
				}
			}
		}
    }

    void BackMainCity()
    {
        HKEventSystem.getInstance().broadcastEvent(1099, HKUIDefine.WindowType.SkillWindow);
    }

    public void GuideProgress(HKGuideBaseData _baseData)
    {
        if (_baseData != null && _baseData.sequence == 1)
        {
            HKDebug.LogOrange("引导第一步。。。。");
        }
    }

    public void GuideClear()
    {
        HKDebug.Log("引导完毕，处理后续事件");
    }

    public string GetInstanceName()
    {
        return GetType().FullName;
    }

}
