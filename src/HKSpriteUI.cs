/*
 * Builds and keeps up the head-up UI floating over one sprite: name label, health bar, star row,
 * element icon, title and guild text, NPC function icon, a dialog bubble, and pooled floating
 * damage and heal numbers. AddSpriteUI takes an instance from the pool under the SpriteUIList
 * root, binds it with Init(HKSpriteL) and records it in the static SpriteUIList. LateUpdate then
 * keeps it above the target's Rig_Point_Top, facing the main camera and scaled by distance. When
 * the target or its transform is gone, or a monster's hp drops to zero, SafeDestory unlinks both
 * sides and returns the object to the pool. The static roots SpriteUIRoot and NumHUDRoot are found
 * by name while null and then cached for every instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HKSpriteUI : MonoBehaviour
{ 
	public enum HurtNumColor
	{
		AddNum,
		KeepDam,
	}
	
	/// <summary>
	/// AddSpriteUI appends each instance it binds, and SafeDestory removes the instance when it is
	/// recycled.
	/// </summary>
	public static List<HKSpriteUI> SpriteUIList = new List<HKSpriteUI>();
    /// <summary>
    /// True only while bound to a target; LateUpdate and SafeDestory return at once when it is
    /// false, so a recycled instance is not recycled a second time.
    /// </summary>
    private bool _isSet;
    /// <summary>
    /// World-space height added above Rig_Point_Top in LateUpdate.
    /// </summary>
    public float hight;
	
	//		for pool
    private static bool isInit = false;
    
	//		对象
	private HKSpriteL _target;
	
//		事件移动
	public float BloodHight = 200;
	public int BloodWight = 400;
	
	
	public GameObject baojiNumber;
	public UISprite buff_Basemap;
	public UILabel buffLable;
	
	public UILabel dialog;
	GameObject father;
	
	public UILabel hurtNumber;
    public UILabel addNumber;
    
	private bool isHero = false;
   	public UILabel nameLabel;
    private Transform Rig_Point_Top;
    public HKUIXueTiao xuetiao;
    public HKUIXueTiaoByTimes TimesXueTiao;
    public HKSpriteHubIcon HubIcon;
    public UISprite spriteNpcFunIcon;
    
    /// <summary>
    /// Both positions are copied from the template labels in Start; every buff label spawned later
    /// is placed at buffImagePostion.
    /// </summary>
    private Vector3 buffBaseMapPostion = Vector3.zero;
	private Vector3 buffImagePostion = Vector3.zero;
	public GameObject PlayerButtn;
	public UIGrid Stars;
	public HKReviveLife reviveLife;
	public UISprite ElementUiSprite;
	
//公会

	public HKUIKeyValueUnit TitleUnit;

	public UILabel GuildName;

	/// <summary>
	/// Divisor in LateUpdate's scale: scale = sqrt(distance / Fomat) * 0.8, so a distance of 13.76
	/// with 3.44 gives sqrt(4) * 0.8 = 1.6.
	/// </summary>
	public float Fomat = 3.44f;
    
	private void Start ()
	{
		// Start must run before ShowBuffImg, or buff labels are placed at Vector3.zero.
		buffImagePostion = buffLable.gameObject.transform.localPosition;
		buffBaseMapPostion = buff_Basemap.gameObject.transform.localPosition;

        // NPC icon changes raised by HubIcon are routed to ShowNpcFunIcon with its default _isShow
        // of true.
        HubIcon.OnChangeNpcFunIcon = ShowNpcFunIcon;
	}
	
	// 展示伤害值UI
	public void ShowAttackNum(HKDamage.DamHandle _damHandle)
	{
		// No number is shown when numbers are turned off in settings, the target is an NPC, sprite
		// UI is banned, or this object is inactive.
		if(HKCommondSetting.IsHideBloodNum)
		{
			return;
		}
		if(_target != null && _target.IsNPC)
		{
			return;
		}

		if(HKSingletonMonoBehaviour<HKUIManager>.GetInstance().SpriteUIBan)
		{
			return;
		}

		if(!gameObject.activeSelf)
		{
			return;
		}


//		根据类型展示不同的伤害值。
		GameObject numberObject = null;
		string GreatestPrefix = string.Empty;
		// A critical hit gets a prefix and, in showHurt, the baojiNumber template instead of
		// hurtNumber.
		if(_damHandle.damType == HKSpellDefine.SpellDamType.Critical)
		{
			GreatestPrefix = "暴击";
		}
		
		// Friendly power wins over the critical prefix: it is replaced by "- " and the
		// hero-injured color is used. Otherwise a damage element picks its color from
		// ElementsFontColor, and plain damage uses the default color.
		if (_damHandle.power == HKSpriteDefine.HKSpritePower.Friendly)
		{
			GreatestPrefix = "- ";
			numberObject = showHurt(_damHandle,HKUIDefine.HeroInjuredFontColor,GreatestPrefix);
		}
		else if(_damHandle.elementType != HKSpriteDefine.HKElementDefine.None)
		{
			numberObject = showHurt(_damHandle,HKUIDefine.ElementsFontColor[_damHandle.elementType],GreatestPrefix);
		}
		else
		{
			numberObject = showHurt(_damHandle, HKUIDefine.DefalueFontColor,GreatestPrefix);
		}
		
		PackNum(numberObject);
	}
	
    /// <summary>
    /// Starts a pooled number label's flight from this UI's spot and ties its lifetime to the
    /// target. _target must be bound, as it is dereferenced at the end.
    /// </summary>
    private void PackNum(GameObject numberObject)
    {
        UILabel label = numberObject.GetComponent<UILabel>();
        if (label != null)
        {
            // The label stays disabled for 0.01 s through DelayExecute, so it is not drawn until
            // the tween below has been reset to its start.
            label.enabled = false;
            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(
                0.01f,
                ()=>
                {
                   label.enabled = true;
                }
            );
        }
        TweenPosition tween = numberObject.GetComponent<TweenPosition>();
        // Start is 5 units above this UI. The end adds BloodHight along up, a random x along
        // right, and then 0 to 499 more on y. With BloodHight 200, x = -150 and 300 extra, the end
        // is pos + 200*up - 150*right with y raised by 300.
        tween.from = gameObject.transform.localPosition + 5 * Vector3.up;
        Vector3 to = gameObject.transform.localPosition + BloodHight * gameObject.transform.up;
        int x = UnityEngine.Random.Range(-BloodWight, BloodWight);
        to = to + x * gameObject.transform.right;
        to.y = to.y + UnityEngine.Random.Range(0,500);
        tween.to = to;
        numberObject.transform.localScale = transform.localScale;
        // The number copies this UI's scale and faces the same way as the main camera.
        numberObject.transform.rotation = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCameraGameObject().transform.rotation;
        tween.ResetToBeginning();
        tween.PlayForward();
        
        // Pooled objects keep the HKLifeWithTarget component, so it is added only the first time
        // and reused after that.
        HKLifeWithTarget lifeWithTarget=  numberObject.GetComponent<HKLifeWithTarget>();
        if (lifeWithTarget == null)
        {
            lifeWithTarget = numberObject.AddComponent<HKLifeWithTarget>();
        }
        
        lifeWithTarget.SetTarget(_target.transform,1);
    }

    public void SetElement(HKSpriteDefine.HKElementDefine _type)
    {
		// Element None hides the icon. Any other element takes its sprite name from HKIconDefine
		// and shows the icon.
		if(_type == HKSpriteDefine.HKElementDefine.None)
		{
			ElementUiSprite.gameObject.SetActive(false);
			return;
		}
		string ElementIcon = HKIconDefine.GetIconNameByElement(_type);
		if((ElementUiSprite != null))
		{
			ElementUiSprite.spriteName  = ElementIcon;
			ElementUiSprite.gameObject.SetActive(true);
		}
    }

	/// <summary>
	/// Heal numbers (isAdd true) bypass the hide-numbers setting, but the NPC, ban and inactive
	/// checks still apply. Both heal and non-heal calls use AddHpFontColor and the normal template.
	/// </summary>
	public void ShowAttackNum(int hurtNum,bool isAdd = false)
	{
        if (!isAdd&&HKCommondSetting.IsHideBloodNum)
        {
            return;
        }
		if(_target != null && _target.IsNPC)
		{
			return;
		}
        if (HKSingletonMonoBehaviour<HKUIManager>.GetInstance().SpriteUIBan)
        {
            return;
        }

        if (!gameObject.activeSelf)
        {
            return;
        }
        PackNum(showHurt(hurtNum,HKUIDefine.AddHpFontColor));
	}
	
	 

    /// <summary>
    /// Takes a label from the pool under NumHUDRoot. Normal damage uses the hurtNumber template and
    /// every other damage type uses baojiNumber.
    /// </summary>
    GameObject showHurt(HKDamage.DamHandle _damHandle,string _color,string preFix = "")
    {
        UILabel item = null;
        GameObject numberObject = null;
        if(_damHandle.damType ==  HKSpellDefine.SpellDamType.Normal)
		{
			numberObject  = HKSingletonMonoBehaviour<HKPoolsManager>.GetInstance().Take(hurtNumber.gameObject, NumHUDRoot.transform,  3, 20); 
		}
		else
		{
			numberObject  = HKSingletonMonoBehaviour<HKPoolsManager>.GetInstance().Take(baojiNumber, NumHUDRoot.transform,  3, 20); 
		}
 
        item = numberObject.GetComponent<UILabel>();

        // The color string is put in front of the text, so a prefix "- " and damNum 120 give
        // _color + "- 120".
        item.text = _color + preFix + _damHandle.damNum;
		
        return item.gameObject;
    }
    
    /// <summary>
    /// Integer version for heals, which always uses the hurtNumber template.
    /// </summary>
    GameObject showHurt(int num,string _color,string preFix = "")
    {
        UILabel item = null;
        GameObject numberObject = null;
        numberObject = HKSingletonMonoBehaviour<HKPoolsManager>.GetInstance().Take(hurtNumber.gameObject, NumHUDRoot.transform,  3, 20);
        item = numberObject.GetComponent<UILabel>();
        item.text = _color + preFix + num;
        return item.gameObject;
    }
	
	/// <summary>
	/// Shows the buff image.
	/// </summary>
	/// <param name="buffData">
	/// A <see cref="BuffData"/>
	/// </param>
	public void ShowBuffImg(HKBuffData buffData)
	{
		if(HKSingletonMonoBehaviour<HKUIManager>.GetInstance().SpriteUIBan)
		{
			return;
		}

        // Each buff is a fresh child clone of the buffLable template rather than a pooled one,
        // placed where the template sat in Start, and BuffImageAnimation is attached to drive it.
        GameObject buffLabelObject = NGUITools.AddChild(gameObject,buffLable.gameObject);

        buffLabelObject.transform.localPosition = buffImagePostion;
        buffLabelObject.SetActive(true);
        UILabel buffNameLabel = buffLabelObject.GetComponent<UILabel>();
		buffNameLabel.text = buffData.name_i18n;
		buffNameLabel.color = buffData.ColorByName;
        buffLabelObject.AddComponent<BuffImageAnimation>();
	}
	/// <summary>
	/// Shows the dialog.
	/// </summary>
	/// <param name="txt">
	/// Text.
	/// </param>
	public void ShowDialog(string txt)
	{
		if(dialog == null)
		{
			HKDebug.Error("对话框都没有，居然关闭对话框，什么鸟逻辑。");
		}
		// Each call schedules its own hide after 5 s, so an earlier pending hide can close text
		// from a later call.
		dialog.gameObject.SetActive(true);
		dialog.text = txt;
		
		
		HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(
			5f,
			() =>{ dialog.gameObject.SetActive(false);}		
		);
    }

	public void HideDialog()
	{
		if(dialog.gameObject.activeSelf)
		{
       		dialog.gameObject.SetActive(false);
		}
    }

	/// <summary>
	/// Hiding turns off the name and stars. Showing needs _isForce, or isShowName(_target) to
	/// agree; otherwise their state is left as it is.
	/// </summary>
	public void HideName(bool _isHide = true,bool _isForce = false)
	{
        if (_isHide)
        {
            nameLabel.gameObject.SetActive(false);
           	Stars.gameObject.SetActive(false);
        }
        else
        {
            if (_isForce)
            {
                nameLabel.gameObject.SetActive(true);
               	Stars.gameObject.SetActive(true);
            }
            else
            {
                if (isShowName(_target))
                {
                    nameLabel.gameObject.SetActive(true);
               		Stars.gameObject.SetActive(true);
                }
            }
        }
    }

	public void HideXueTiao(bool _isHide = true)
	{
        if (_isHide)
        {
            xuetiao.gameObject.SetActive(false);
        }
        else
        {
            // Showing re-applies isCanShowXueTiao, so the bar can stay hidden.
            xuetiao.gameObject.SetActive(isCanShowXueTiao(_target));
        }
    }

    public void hideAllHeadInfo()
    {
        HKDebug.LogBlue("隐藏了所有对象的头顶信息");
        HideName();
        HideXueTiao();
        HideDialog();
    }

    /// <summary>
    /// Only the name and bar are brought back; the dialog that hideAllHeadInfo closed is not.
    /// </summary>
    public void showAllHeadInfo()
    {
        HKDebug.LogBlue("显示了所有对象的头顶信息");
        if (isShowName(_target))
        {
            HideName(false);    
        }

        if (isCanShowXueTiao(_target))
        {
            HideXueTiao(false);    
        }
        
    }

    /// <summary>
    /// Reassigns each HKCommondSetting flag to its own value once. No value changes, so any effect
    /// comes from those properties' setters.
    /// </summary>
    static void CheckInit()
    {
        if (isInit)
        {
            return;
        }

        isInit = true;

        HKCommondSetting.BanOtherPlayer = HKCommondSetting.BanOtherPlayer;
        HKCommondSetting.IsHideBloodNum = HKCommondSetting.IsHideBloodNum;
        HKCommondSetting.IsHidePlayerName = HKCommondSetting.IsHidePlayerName;
        HKCommondSetting.IsHideXueTiao = HKCommondSetting.IsHideXueTiao;
    }

    private static GameObject SpriteUIRoot;
    private static GameObject NumHUDRoot;
    
    /// <summary>
    /// Takes one instance from the pool with sizes 6 and 10 and recycles it at once, marking it set
    /// so SafeDestory goes ahead. It uses SpriteUIRoot, so an earlier AddSpriteUI must already have
    /// found that root.
    /// </summary>
    public static void PushObjtoPool()
    {
        GameObject resUi = HKResLoad.GetInstance().Load("SpriteUI",false, AssetBundleType.Prefab, "HKUI/Sprite")  as GameObject;
	    GameObject uiObject = HKSingletonMonoBehaviour<HKPoolsManager>.GetInstance().Take(resUi, SpriteUIRoot.transform,  6, 10);
	    HKSpriteUI _spriteUI = uiObject.gameObject.GetComponent<HKSpriteUI>();
	    _spriteUI._isSet = true;
	    _spriteUI.SafeDestory();
    }

    /// <summary>
    /// A sprite that already has a ui gets it back, so each sprite keeps one UI. The result is null
    /// when the prefab does not load or no SpriteUIList object exists. NumHUDRoot is looked up but
    /// not checked, and showHurt depends on it.
    /// </summary>
    public static HKSpriteUI AddSpriteUI(HKSpriteL _spriteL) 
    {
        if (_spriteL.ui != null)
        {
            return _spriteL.ui;
        }

        CheckInit();

        GameObject resUi = HKResLoad.GetInstance().Load("SpriteUI",false, AssetBundleType.Prefab, "HKUI/Sprite")  as GameObject;
		if (resUi == null)
		{
			HKDebug.Error("没有获取到精灵UI的预制体:","HKDEBUG");
			return null;
		}
	    if(SpriteUIRoot ==null )
	    {
	        SpriteUIRoot = GameObject.Find("SpriteUIList");
	    } 
	    if(SpriteUIRoot == null)
	    {
	        return null;
	    }

	    if(NumHUDRoot ==null )
	    {
	        NumHUDRoot = GameObject.Find("HKNumHUDRoot");
	    } 
 
	    GameObject uiObject = HKSingletonMonoBehaviour<HKPoolsManager>.GetInstance().Take(resUi, SpriteUIRoot.transform,  3, 10);
	    // The pooled object is named after the NPC model name or the sprite's m_name_i18n plus
	    // "_UI", so "Guard" gives "Guard_UI".
	    if (_spriteL is HKNpcL)
		{
		    Table_NpcModel npcModel = _spriteL.Data as Table_NpcModel;
            if (!string.IsNullOrEmpty(npcModel.name_i18n))
            {
    		    uiObject.name = npcModel.name_i18n +"_UI";
            }
            else
            {
                uiObject.name = npcModel.name_i18n +"_UI";
            }
		}
		else if(!string.IsNullOrEmpty(_spriteL.Data.m_name_i18n))
		{
			uiObject.name = _spriteL.Data.m_name_i18n +"_UI";
		}
		else
		{
			uiObject.name = _spriteL.Data.m_name_i18n +"_UI";
		}
	    HKSpriteUI _spriteUI = uiObject.gameObject.GetComponent<HKSpriteUI>();
		_spriteUI.Init(_spriteL);
	    SpriteUIList.Add(_spriteUI); 
	    return _spriteUI;
	}
	
	/// <summary>
	/// Toggles the UI of monsters, other players, other players' mercenaries and the hero's
	/// mercenaries. The hero's own UI and NPC UIs are left alone. An inactive UI gets no
	/// LateUpdate, so it also stops following its target.
	/// </summary>
	public static void AllHide(bool isHide)
	{
		HKDebug.LogBlue("所有头顶UI被设置为了：" + (!isHide));
		foreach (HKSpriteMonsterL monster in HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().monsters.Values)
		{
			if (monster != null && monster.ui != null)
            {
				monster.ui.gameObject.SetActive(!isHide);
			}
		}

		foreach (HKPlayerL player in HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().otherPlayers.Values)
		{
			if (player != null && player.ui != null)
			{
				player.ui.gameObject.SetActive(!isHide);
			}
		}
		
		foreach (HKMercenL mercen in HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().OthermerMercenLs.Values)
		{
			if (mercen != null && mercen.ui != null)
			{
				mercen.ui.gameObject.SetActive(!isHide);
			}
		}

		foreach (HKMercenL mercen in HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.mercenLs.Values)
		{
			if (mercen != null && mercen.ui != null)
			{
				mercen.ui.gameObject.SetActive(!isHide);
			}
		}
	}    
	
	/// <summary>
	/// Does nothing unless bound. Every direct child is deactivated, so a reused instance relies on
	/// Init to turn its widgets back on. After Recover the object is parked at (10000,10000,10000).
	/// </summary>
	public void SafeDestory()
	{
        if (!_isSet)
        {
            return;
        }
		
		HKDebug.Log(gameObject.name + "被回收了", "g", "UI");
	    foreach (Transform tr in transform)
	    {
	        tr.gameObject.SetActive(false);
	    }
	    if (_target != null)
	    {
	        _target.ui = null;
	    }
	    _target = null;
	    _isSet = false;
        HKSingletonMonoBehaviour<HKPoolsManager>.GetInstance().Recover(gameObject, HKUIManager.UIPool);
	    gameObject.transform.localPosition = new Vector3(10000,10000,10000);
		
	    SpriteUIList.Remove(this);
	}

    /// <summary>
    /// Re-runs the full Init for the current target; an unbound instance is left as it is.
    /// </summary>
    public void Init() 
    {
	    if (_target == null)
	    {
	        return;
	    }
		
	    Init(_target);
    }

	//更新名字颜色
	public void ChangeNameColor()
	{
		nameLabel.color = Color.white;
		

		string name = _target.Data.m_name_i18n;
		nameLabel.text = name;
		
		if (_target is HKNpcL)
		{
			// NPC names appear only in the main city; elsewhere the text is emptied.
			if (CommonTools.IsInMainCity())
			{
				nameLabel.text = "[2FDCD6]" + (_target.Data as Table_NpcModel).name_i18n;
			}
			else
			{
				nameLabel.text = string.Empty;
			}
		}
		else if (_target is HKSpriteMonsterL)
		{
			//友方怪物
			if(_target.power == HKSpriteDefine.HKSpritePower.Friendly || 
				_target.power == HKSpriteDefine.HKSpritePower.Neutrality
			)
			{
				nameLabel.text = "[2FDCD6]" + name;
			}
			
			// 敌方怪物
			else
			{
				nameLabel.text = "[AA1236]" + name + "Lv." + _target.Data.level + string.Empty;
			}
			
		}
		else if (_target is HKMercenL)
		{
			if(_target.power == HKSpriteDefine.HKSpritePower.Friendly)
			{
				// In the main city a friendly mercenary with an owner shows the owner's name plus
				// a fixed suffix instead of its own name and level.
				if (CommonTools.IsInMainCity() && ((HKMercenL)_target).MyPlayerL != null)
				{
			        HKMercenL mercen = (HKMercenL)_target;
					nameLabel.text = "[1AFFA1]" + mercen.MyPlayerL.Data.m_name_i18n + "的佣兵";
				}
				else
				{
					nameLabel.text = "[1AFFA1]" + name + "Lv." + _target.Data.level + string.Empty;
				}
			}
			else
			{
				nameLabel.text = "[AA1236]" +  name +"Lv."+ _target.Data.level + string.Empty;
			}
		}
		else if (_target is HKPlayerL && !(_target is HKHeroL))
		{
			if (CommonTools.IsInMainCity())
			{
				// Other players in the main city also get the clickable PlayerButtn, which leads
				// to PlayerOnClick.
				PlayerButtn.SetActive(true);
				nameLabel.text = "[C7E8EF]" + name + " Lv." + _target.Data.level + string.Empty;
			}
			else
			{
				if (_target.power == HKSpriteDefine.HKSpritePower.Friendly)
				{
					nameLabel.text = "[C7E8EF]" + name;
				}
				else
				{
					nameLabel.text = "[AA1236]" + name;
				}

			}
		}
		else if (_target is HKHeroL)
		{
			nameLabel.text = "[C7E8EF]" + name;
		}
		
		if (null !=_target as HKHeroL)
		{
			isHero = true;
		}
		
        // Both bars are hidden first. damage_type 0 uses xuetiao and any other value uses
        // TimesXueTiao. Either bar is shown only when isCanShowXueTiao allows it.
        bool canShowXueTiao   = isCanShowXueTiao(_target);
        xuetiao.gameObject.SetActive(false);
        TimesXueTiao.gameObject.SetActive(false);
        if (_target.Data.damage_type == 0)
        {
            
            xuetiao.Init(_target);
            if(canShowXueTiao)
            {
           		xuetiao.gameObject.SetActive(true);
			}
            // The hero's UI gets HKDontDestroy, added only when it is missing.
            if (isHero && gameObject.GetComponent<HKDontDestroy>() == null)
            {
                HKDontDestroy adc = gameObject.AddComponent<HKDontDestroy>();
            }
        }
        else
        {
            TimesXueTiao.Init(_target);
            if(canShowXueTiao)
	        {
                TimesXueTiao.gameObject.SetActive(true);
			}
            xuetiao.gameObject.SetActive(false);
        }

	}


	/// <summary>
	/// Order matters here: the target is bound before ChangeNameColor and the title, element and
	/// star steps read it. Guild text is cleared first, so only players get it filled again.
	/// </summary>
	public void Init(HKSpriteL _spriteL) 
	{
	    _target = _spriteL;
	    _isSet = true;

	    // LateUpdate anchors to this point; with no anchor the UI is placed at the world origin.
	    Transform point = _target.HKTransform.FindChild("Rig_Point_Top");
	    if (point != null)
	    {
	        Rig_Point_Top = point;
	    }

	    gameObject.SetActive(true); 
		
		GuildName.text = string.Empty;
		
		ChangeNameColor();
		
		if(_target is HKPlayerL)
		{
			InitVipTitle();
				
			InitGuildTitle();
		}
		else
		{
			TitleUnit.gameObject.SetActive(false);
		}
		
		InitElement();
		
		ShowNpcFunIcon(_spriteL);
		
		if(isShowName(_spriteL))
		{
			nameLabel.gameObject.SetActive(true);
		}
		else
		{
			nameLabel.gameObject.SetActive(false);
		}

		// Stars reset to zero. Only friendly mercenaries then get a count: the hero's own from
		// HKMercenNetData, or another player's from the hero's data on players in view when it
		// reports a mercenary.
		SetStar(0);
		
		if(_target is HKMercenL && _target.power == HKSpriteDefine.HKSpritePower.Friendly)
		{
			HKMercenL mercen = _target as HKMercenL;
			// is  hero
			if(mercen.MyPlayerL is HKHeroL)
			{
				HKMercenBaseData _baseData = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetMercenBaseDataById(mercen.serverID);
				if(_baseData != null)
				{
					SetStar(_baseData.starServer);
				}
			}
			else if(mercen.MyPlayerL != null)
			{
				// set play star 
				ProtocolDefine_100101  playerInEyes = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.GetPlayerInEyes(mercen.MyPlayerL.Data.id);
				if(playerInEyes != null && playerInEyes.isHaveMercen)
				{
					SetStar(playerInEyes.mercen_star);
				}
			}
		}
	  
		// While the plot dialog window is open, a newly bound UI starts hidden.
		if(HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.PlotDialogWindow))
		{
			gameObject.SetActive(false);
		}
	}


	public void InitGuildTitle()
	{
		// Guild text shows only in multi-player PVP or in the city. An early return leaves the
		// title position as it was.
		if(!CommonTools.IsInMorePVP() && !HKApplicationEvent.InCity())
		{
			GuildName.text = string.Empty;
			return;
		}
		
		if(_target is HKHeroL)
		{
			GuildName.text = HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().GetGuildName();
		}
		else
		{
			GuildName.text = (_target as HKPlayerL).GuildName;
		}
		// With no guild the title sits at y 23; with a guild it moves up to y 60, above the guild
		// line.
		if(string.IsNullOrEmpty(GuildName.text))
		{
			TitleUnit.transform.localPosition = new Vector3(0,23,0);
		}
		else
		{
			TitleUnit.transform.localPosition = new Vector3(0,60,0);
		}
	}
	
	
	
	public void InitElement()
	{
		// Starts from the data's largest element. Other players replace only the type, taken from
		// m_element read as a player state. Mercenaries build a new unit from their model.
		// SetElement receives only the type.
		HKSpriteDefine.ElmentUnit elementUnit = _target.Data.GetMaxElment();
		
		if(_target is HKPlayerL && !(_target is HKHeroL))
		{
			elementUnit.type  = HKSpriteDefine.GetElmentByPlayerState((HKSpriteDefine.HKPlayerState)_target.Data.m_element);
		}
		else if(_target is HKMercenL)
		{
			elementUnit = new HKSpriteDefine.ElmentUnit();
			elementUnit.type  = HKSpriteDefine.GetElmentByPlayerState((HKSpriteDefine.HKPlayerState)(_target.Data as HKMercenModel).element);
			elementUnit.num = CommonTools.GetMercenElementValue(_target.Data as HKMercenModel);
		}
		
		SetElement(elementUnit.type);
	}
	

	public void InitVipTitle()
	{
		bool isOpen = false;
		
		// Titles show only in PVP, multi-player PVE or the city; anywhere else the title is
		// hidden.
		if(HKApplicationEvent.IsInPvpScene(HKToolsUtil.GetCurrentSceneNameByRuntime()))
		{
			isOpen = true;
		}
		
		if(HKApplicationEvent.IsInMultiPVEScene())
		{
			isOpen = true;
		}
		if(HKApplicationEvent.InCity())
		{
			isOpen = true;
		}
		if(!isOpen)
		{
			TitleUnit.gameObject.SetActive(false);
			return;
		}
		HKTitleSystemDefine.TitleUnit title = null;
		if(_target is HKHeroL)
		{
			title =HKSingletonMonoBehaviour<HKTitleManager>.GetInstance().data.CurrentShowTitleUnit;
		}
		else if(_target is HKPlayerL)
		{
			title = HKSingletonMonoBehaviour<HKTitleManager>.GetInstance().data.getUnit((_target as HKPlayerL).TitleId);
		}
		
		if(title != null)
		{
			
			//自己类型的称号
			if(title.model.title_type == 3)
			{
				string[] sNames = title.model.title_name_i18n.Split('#');
				if(sNames.Length != 2)
				{
					HKDebug.Error("称号：" + title.id + "的名称填写错误，格式：骑士#I");
					
					// With a bad format the whole name fills both fields.
					TitleUnit.SetData(title.model.title_name_i18n,title.model.title_name_i18n,title.model.title_icon);
				}
				else
				{
					string[] ss = sNames[0].Split(']');
					TitleUnit.SetData(sNames[0],ss[0] + "]" + sNames[1],title.model.title_icon);
				}
			}
			else
			{
				TitleUnit.SetData(title.model.title_name_i18n,string.Empty,title.model.title_icon);
			}
			
			TitleUnit.gameObject.SetActive(true);
		}
		else
		{
			TitleUnit.gameObject.SetActive(false);
		}
		
		
	}

    public void PlayerOnClick()
    {
        HKDebug.Log("玩家:" + _target.Data.m_name_i18n + "被点击了", "g", "HKDEBUG");
        // Broadcasts GAME_HUD_CLICK with the bound sprite as payload.
        HKEventSystem.getInstance().broadcastEvent((int)HKMessageIndex.GAME_HUD_CLICK, _target);
    }
	
	public void SetStar(int _i)
	{
		// With health bars hidden in settings, stars are also cleared outside the city.
		if (HKCommondSetting.IsHideXueTiao)//如果不显示血条就不显示对应的星级
        {
        	if(!HKApplicationEvent.InCity())
			{
            	_i = 0;
			}
        }        
		List<UISprite> _starList = HKFindTools.GetCompomentsInChildren<UISprite>(Stars.transform);
		// Turns on the first _i star sprites in child order, so _i = 3 with five sprites leaves
		// the last two off. repositionNow makes the grid lay them out again.
		foreach (UISprite star in _starList)
		{
            star.gameObject.SetActive( _i>0 );
            _i--;   
		}


		Stars.repositionNow = true;
	}


	/// <summary>
	/// The first matching rule wins. Other players, IsNPC sprites, mercenaries and HKNpcL show a
	/// name. Monsters do not. The hero shows one only in multi-player PVE, PVP or the city.
	/// Anything else follows the hide-bar setting.
	/// </summary>
	bool isShowName(HKSpriteL _sprite)
	{
		if(isOtherPlayer(_sprite))
		{
			return true;
		}
		
		if(_sprite.IsNPC)
		{
			return true;
		}
		
		if(_sprite is HKMercenL)
		{
			return true;
		}
		
		if(_sprite is HKNpcL)
		{
			return true;
		}
		if(_sprite is HKSpriteMonsterL)
		{
			return false	;
		}
		
		if (_sprite is HKHeroL)
		{
			return HKApplicationEvent.IsInMultiPVEScene()||
			HKApplicationEvent.IsInPvpScene() || 
			HKApplicationEvent.InCity();
		}
		
		if (null != _sprite as HKPlayerL)
		{
			if( (_sprite as HKPlayerL).playerState != HKSpriteDefine.HKPlayerState.Assassin &&
				(_sprite as HKPlayerL).playerState != HKSpriteDefine.HKPlayerState.Human &&
				(_sprite as HKPlayerL).playerState != HKSpriteDefine.HKPlayerState.MoWu 
			)
			{
				return false;
			}
		}
		if (HKCommondSetting.IsHideXueTiao)
		{
			return false;
		}
		
		return true;
	}
	
	
	bool isOtherPlayer(HKSpriteL _spriteL)
	{
		// Any player that is not the local hero.
		if(null != _spriteL as HKPlayerL && null == _spriteL as HKHeroL )
		{
			return true;
		}
		
		return false;
	}
	
	
	
	public void ShowNpcFunIcon(HKSpriteL _spriteL, bool _isShow = true)
	{
		// Outside the main city the icon is hidden. Inside it, only an HKNpcL with a non-empty
		// icon and _isShow true shows one; every other case hides it.
		if(!CommonTools.IsInMainCity())
		{
			spriteNpcFunIcon.gameObject.SetActive(false);
			
			return;
		}
		
		bool isOpen = false;
		
		
		if(_spriteL is HKNpcL)
		{
			Table_NpcModel npcModel = _spriteL.Data as Table_NpcModel;
			
			if(!string.IsNullOrEmpty(npcModel.icon)&&_isShow)
			{
				isOpen = true;
				spriteNpcFunIcon.gameObject.SetActive(true);
				HKIconManager.SetImage(spriteNpcFunIcon,HKAtlasDefine.CITY_ICON,npcModel.icon);
			}
		}
		
		
		if(!isOpen)
		{
			spriteNpcFunIcon.gameObject.SetActive(false);
		}
	}
	
	bool isCanShowXueTiao(HKSpriteL _spriteL)
	{
		string sceneName = HKToolsUtil.GetCurrentSceneNameByRuntime();
        // Never shown in the main city. Enemy players show a bar except in PVP scenes. IsNPC
        // sprites, the hero, HKNpcL and data id 10000 never show one.
        if(CommonTools.IsInMainCity())
        {
            return false;
        }
		if(_spriteL is HKPlayerL && _spriteL.power == HKSpriteDefine.HKSpritePower.Enemy)
		{
			if(HKApplicationEvent.IsInPvpScene())
			{
				return false;
			}
			
			return true;
		}
		
		if (_spriteL.IsNPC)
		{
			return false;
		}
		
		if (null != _spriteL as HKHeroL)
		{
			return false;
		}
		
		if (null != _spriteL as HKNpcL)
		{
			return false;
		}
		
		if(_spriteL.Data.id == 10000)
		{
			return false;
		}
		
		// A friendly mercenary with an owner, or any monster in a rift, shows a bar regardless of
		// the hide-bar setting. A boss outside a rift never shows one.
		if(_spriteL is HKMercenL && _spriteL.power == HKSpriteDefine.HKSpritePower.Friendly
			&& (_spriteL as HKMercenL).MyPlayerL != null)
		{
			return true;
		}

		if (null != _spriteL as HKSpriteMonsterL)
		{
			HKSpriteMonsterL _monsterL = _spriteL as HKSpriteMonsterL;
			if (CommonTools.IsInRift())
			{
				return true;
			}
			if (_monsterL.isBoss())
			{
				return false;
			}
		}
		
		if (HKCommondSetting.IsHideXueTiao)
		{
			return false;
		}
		
		return true;
	}

	/// <summary>
	/// Runs after the frame's Update calls, so it reads the target's position for this frame. The
	/// UI stays while the target and its transform exist and the target is either not a monster or
	/// still has hp above zero; otherwise it is recycled.
	/// </summary>
	public void LateUpdate()
	{
		if (!_isSet)
        {
            return;
        }

	   	if (_target != null && _target.HKTransform != null)
	    {
	        if (_target.Data.hp > 0 || _target is HKSpriteMonsterL == false)
	        {
	            Vector3 to = Vector3.zero;
	            if (Rig_Point_Top != null)
	            {
	                to = Rig_Point_Top.position;
	                // The anchor is raised by hight and then moved 10% of the way toward the
	                // camera, so a camera 10 units away brings the UI 1 unit closer.
	                to = new Vector3(to.x, to.y + hight, to.z);
					
					if(HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera() != null)
					{
		                Vector3 direction = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera().transform.position - to;
		                to = to + direction * 0.1f;
					}
	            }

	            transform.position = to;
				if(HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera() != null)
				{
		            transform.rotation = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera().transform.rotation;
				}
	            //设置缩放范围，和工厂中设置缩放范围一致。
	            GameObject mainCameraObject = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCameraGameObject();
	            if (mainCameraObject != null)
	            {
	                // Grows more slowly than distance through the square root, the same rule
	                // HKUIAttackNumAutoScale uses but with an extra factor of 0.8.
	                float len = Vector3.Distance(transform.position, mainCameraObject.transform.position);
	                float Newlen = len / Fomat;
	                Newlen = Mathf.Sqrt(Newlen)*0.8f;
	                transform.localScale = new Vector3(Newlen, Newlen,Newlen);
	            }
	            return;
	        }
	    }
	    SafeDestory();
	}
}
