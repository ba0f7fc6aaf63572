/*
 * Drives the skill-key assignment panel: six key buttons, their icons and labels, mapped to keys 3
 * to 8 by array index plus 3. Keys 3 to 5 (A1, B1, C1) are the first stage, and keys 6 to 8 (A2,
 * B2, C2) are each paired with the first-stage key 3 below. A click on a key sends a key-change
 * request for the currently selected spell. UpdateKeyMap redraws every slot from the spell net
 * data, dims the paired slot of the selected spell, and plays the assignment effect once.
 * RefreshSpellDes and ShowOrHideLayer both end by calling UpdateKeyMap.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKInlaySpellLayer : MonoBehaviour
{
    public ParticleSystem m_effect;                     //装配法术的特效
    public UISprite[] m_spellIcons;                     //以装配的法术图标
    public GameObject[] m_keyButtons;                   //一到六键的装配栏
    public UILabel[] m_spellNameLabel;                  //按键装配的法术名称显示
    public UILabel m_spellNameDes;                      //装配法术的名字显示
    /// <summary>
    /// Set from outside; 0 or below means no spell is selected, and clicks then send nothing.
    /// </summary>
    public int m_currentSpellId = 0;                           //当前被选中的法术
 
	/// <summary>
	/// Stays true after OnEnable, so a pending assignment effect is only placed and not played
	/// until a key click clears this flag.
	/// </summary>
	bool m_hideEffect = true;

    /// <summary>
    /// Slot captions, indexed by position in the key list rather than by key value.
    /// </summary>
    List<string> m_keyDes = new List<string>() { "A1", "B1", "C1", "A2", "B2", "C2" };

    void Awake()
    {
        foreach (var go in m_keyButtons)
        {
            UIEventListener.Get(go).onClick += InlaySpell;
        }
    }


    void OnEnable()
    {
		m_hideEffect = true;
        UpdateKeyMap();
    }
 
	/// <summary>
	/// Finds the clicked button's index i and turns it into key i+3 (the first button gives 3, the
	/// last gives 8). An unknown object leaves key at 0, which skips the request.
	/// </summary>
	void InlaySpell(GameObject _gameObject)
	{
		m_hideEffect = false;
        int key = 0;
        for (int i = 0; i < m_keyButtons.Length; ++i)
        {
            if (_gameObject == m_keyButtons[i])
            {
                key = i + 3;
            }
        }

        if (key > 0 && m_currentSpellId > 0)
        {
            HKSpellItemData spellItemData = HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().m_spellData[m_currentSpellId];
            int oldKey = spellItemData.key;
            string str = string.Empty;
            // A request is sent only when the key actually changes, so clicking the spell's
            // current key does nothing.
            if (oldKey != key)
            {
                HKRequestManager.getInstance().SkillKeyChange(m_currentSpellId, key);           
            }

            HKDebug.Log(str);   
        }
    }

    /// <summary>
    /// Runs once per key in the key list. Each slot is first reset to visible, clickable and
    /// showing its caption, then restyled from the spell assigned to it. Slots 3 to 8 (index key-3)
    /// are expected.
    /// </summary>
    public void UpdateKeyMap()
    {
        List<int> keys = HKItemDefine.SpellKeyList; 
 
        int spellId = 0;
        for (int i = 0; i < keys.Count; ++i)
        {
            int key = keys[i];
            
            spellId = HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().GetKeyInlaySpellId(key); 

            GameObject go = GetSpellButtonByKey(key);
            go.GetComponent<BoxCollider2D>().enabled = true;
            go.SetActive(true);

            UISprite uiSprite = GetSpellIconByKey(key);
            uiSprite.gameObject.SetActive(true);

            UILabel keyName = GetSpelLabelByKey(key);
            keyName.text = m_keyDes[i];
            keyName.gameObject.SetActive(true);

            keyName.alpha = 1.0f;
			keyName.transform.localPosition = new Vector3(3.5f, -9.3f, 0f);
            if (spellId > 0)
            {
                HKSpellDataBase spellBase = HKSingletonMonoBehaviour<HKSpellDataManager>.GetInstance().GetSpellDataById(spellId);
                keyName.text = spellBase.skill_name_i18n;
				keyName.transform.localPosition =new Vector3(0,-52f,0);
				keyName.MakePixelPerfect();
                HKIconManager.SetImage(uiSprite, HKAtlasDefine.SKILL_ICON, spellBase.skill_icon);


                // A first-stage key holding the selected spell makes its partner key+3 translucent
                // and unclickable, so the spell cannot also take the paired second-stage slot. For
                // example, if the selected spell is on key 4 (B1), key 7 (B2) is dimmed.
                if (key <= 5)  //需要一级组装的按键
                {
                    GameObject goNext = GetSpellButtonByKey(key + 3);
                    UILabel next_label = GetSpelLabelByKey(key + 3);
                    if (spellId == m_currentSpellId)        //当前的该按键是选中装配的法术
                    {
                        next_label.alpha = 0.392156875f;
                        goNext.GetComponent<BoxCollider2D>().enabled = false;
                        TweenAlpha.Begin(goNext, 0.0f, 0.392156875f);                
                    }
                    else
                    {
                        next_label.alpha = 1.0f;
                        TweenAlpha.Begin(goNext, 0.0f, 1.0f);
                        goNext.GetComponent<BoxCollider2D>().enabled = true;
                    }
                }
                else  //二级组装的法术按键
                {
                    // This is the same pairing rule seen from the second-stage side: the slot is
                    // dimmed when its first-stage partner key-3 holds the selected spell.
                    int old_spellId = HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().GetKeyInlaySpellId(key - 3);
                    if (old_spellId == m_currentSpellId)     //他的一级装配是选中装配的法术
                    {
                        keyName.alpha = 0.392156875f;
                        TweenAlpha.Begin(go, 0.0f, 0.392156875f);
                        go.GetComponent<BoxCollider2D>().enabled = false;
                    }
                    else
                    {
                        keyName.alpha = 1.0f;
                        TweenAlpha.Begin(go, 0.0f, 1.0f);
                        go.GetComponent<BoxCollider2D>().enabled = true;
                    }
                }
            }
            else
            {
                uiSprite.gameObject.SetActive(false);
                // An empty first-stage slot stays clickable with no name shown.
                if (key <= 5) //需要一级组装的按键
                {
                    keyName.text = string.Empty;
                    TweenAlpha.Begin(go, 0.0f, 1.0f);
                    go.GetComponent<BoxCollider2D>().enabled = true;
                }
                else
                {
                    // An empty second-stage slot is shown only when its first-stage partner is
                    // filled; otherwise the button, icon and label are all hidden.
                    spellId = HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().GetKeyInlaySpellId(key - 3);
                    if (spellId > 0)
                    {
                        if (spellId == m_currentSpellId)     //他的一级装配是选中装配的法术
                        {
                            go.GetComponent<BoxCollider2D>().enabled = false;
                            TweenAlpha.Begin(go, 0.0f, 0.392156875f);
                        }
                        else
                        {
                            TweenAlpha.Begin(go, 0.0f, 1.0f);
                            go.GetComponent<BoxCollider2D>().enabled = true;
                        }
                    }
                    else
                    {
						go.SetActive(false);
                        uiSprite.gameObject.SetActive(false);
                        keyName.gameObject.SetActive(false);
                    }
                }
            }

			// A recorded assignment key of 3 or more moves the effect onto that key's button
			// (index key-3) with unit scale and zero offset. The key is then reset to 0 so the
			// effect is handled only once, even inside the loop.
			if (HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().m_spellInlayKey >= 3)
			{
                HKDebug.LogMagenta("装配新技能 = " + HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().m_spellInlayKey);
				m_effect.transform.parent = m_keyButtons[HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().m_spellInlayKey - 3].gameObject.transform;
				m_effect.transform.localScale = Vector3.one;
				m_effect.transform.localPosition = Vector3.zero;
                HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().m_spellInlayKey = 0;
				if (!m_hideEffect)
				{
					HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(m_effect,false,false);
					HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(m_effect);
					m_hideEffect = true;
				}
			}

          
        }

        // Runs after the loop, so it overrides any second-stage visibility set above.
        HideSecondStage();
    }

    /// <summary>
    /// Keys above 8 log and return null; otherwise the index is key-3.
    /// </summary>
    GameObject GetSpellButtonByKey(int _key)
    {
        
        if (_key <= 8)
        {
            return m_keyButtons[_key - 3];
        }
        HKDebug.LogOrange("键位值不能大于8");
        return null;
    }

    //隐藏二级装配
    void HideSecondStage()
    {
        // With fewer than 4 unlocked spells, the three second-stage buttons (indices 3 to 5) are
        // hidden.
        int unlockSpellCount = HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().UnlockSpellCount();
        if (unlockSpellCount < 4)
        {
            for (int i = 6; i <= 8; ++i)
            {
                GameObject go = m_keyButtons[i - 3];
                go.SetActive(false);
            }
        }
    }
    UISprite GetSpellIconByKey(int _key)
    {
        if (_key <= 8)
        {
            return m_spellIcons[_key - 3];
        }
        HKDebug.LogOrange("键位值不能大于8");
        return null;
    }

    UILabel GetSpelLabelByKey(int _key)
    {
        if (_key <= 8)
        {
            return m_spellNameLabel[_key - 3];
        }

        HKDebug.LogOrange("键位不能大于8");
        return null;
    }

    //刷新技能名称显示
    public void RefreshSpellDes()
    {
        // The colour-tagged sentence is written only when the selected spell has data, but the key
        // map is redrawn either way.
        HKSpellDataBase data = HKSingletonMonoBehaviour<HKSpellDataManager>.GetInstance().GetSpellDataById(m_currentSpellId);
        if (data != null)
        {
            m_spellNameDes.text = string.Format("[5E7479]{0}[-][C7E8EF]{1}[-][5E7479]{2}[-]", HKI18NDefine.Translate_21, "【"+data.skill_name_i18n+"】", HKI18NDefine.Translate_22);
        }
        UpdateKeyMap();
    }

    //显示或者隐藏能力栏
    public void ShowOrHideLayer(bool _showOrHide)
    {
        // Only x differs: 520 slides the panel into view and 1418 slides it out, over 0.2 seconds.
        Vector3 hidePos = new Vector3(1418, -48.35f, 0.0f);
        Vector3 showPos = new Vector3(520, -48.35f, 0.0f);
        RefreshSpellDes();
        if (_showOrHide)
        {          
            TweenPosition.Begin(gameObject, 0.2f, showPos);
        }
        else
        {
            TweenPosition.Begin(gameObject, 0.2f, hidePos);		
		}
    }

}
