/*
 * The equipment panel of the hero detail view. It maps each slot position to an HKEquipViewL and
 * fills those views from HKRoleItemManager when the window opens. The base window's exchange, add
 * and remove callbacks keep the views in step with later changes. Each change restarts a delayed
 * coroutine that dresses a 3D preview model, which is chosen from the hero's player state. The
 * panel also switches between a normal layout and a fashion layout. In the fashion layout, three
 * toggles write the hero's fashion weapon, coat and wing. The fashion items in place when that
 * layout opened are compared on close, and a save request is sent if they differ.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HKEquipWindow : HKItemUpdateOrDelWindow, HKGuideCommpant
{
	public List<GameObject> fashionGoList;

	public List<GameObject> normalGoList;

	public UIButton fashionBtn;

	public UIButton normalBtn;

	/// <summary>
	/// Awake registers only key 17 (the power label), so setValue ignores every other key.
	/// </summary>
	public Dictionary<int, UILabel> propertys = new Dictionary<int, UILabel>();

	/// <summary>
	/// Holds eleven entries, eight normal slots plus three fashion slots. removeItem and addItem
	/// skip the view update for any position not in this map.
	/// </summary>
	public Dictionary<short, HKEquipViewL> equips = new Dictionary<short, HKEquipViewL>();

	public UIButton fashionShowBtn;

	public UIButton fashionHideBtn;

	public UIToggle weaponToggle;

	public HKEquipViewL fashionWeapon;

	public UIToggle coatToggle;

	public HKEquipViewL fashionCoat;

	public UIToggle wingToggle;

	public HKEquipViewL fashionWing;

	public GameObject selectGo;

	public HKEquipViewL maozi;

	public HKEquipViewL xiongjia;

	public HKEquipViewL hushou;

	public HKEquipViewL hutui;

	public HKEquipViewL wuqi;

	public HKEquipViewL yaodai;

	public HKEquipViewL xianglian;

	public HKEquipViewL jiezhi;

	/// <summary>
	/// One of the three hero_model objects, picked in init. It is null until OnOpen runs, and
	/// DelayUpdateCloth and playChangeEquipAction use it unchecked.
	/// </summary>
	private GameObject model_3d;

	public Camera HeroCamera;

	public GameObject hero_model_1;

	public GameObject hero_model_2;

	public GameObject hero_model_3;

	public EquipWindow3DModelTextureListener modelMoveListener;

	public GameObject equipPanel;

	public UILabel role_power;

	public ParticleSystem powerPar;

	public UIButton autoEquipBtn;

	public UIButton showAttrBtn;

	public UIButton showElementBtn;

	/// <summary>
	/// Snapshot taken in ShowFashionUI, one per fashion field. SaveFashionState compares these by
	/// reference with the hero's current fashion items. Before the fashion layout is first opened
	/// they are null, so any fashion item the hero wears counts as a change.
	/// </summary>
	private HKItemDataL tempFashionWeapon;

	private HKItemDataL tempFashionCoat;

	private HKItemDataL tempFashionWing;

	/// <summary>
	/// The slot last clicked. It lets clickEquip skip moving the marker, and OnClose and
	/// HideSelectSp clear it.
	/// </summary>
	private HKEquipViewL currequipView;

	private void Awake()
	{
		// Dictionary.Add throws on a duplicate key, so every ItemPostion used here must be
		// distinct.
		this.equips.Add((short)HKItemDefine.ItemPostion.WEAPON, this.wuqi);
		this.equips.Add((short)HKItemDefine.ItemPostion.CHEST_ARMOR, this.xiongjia);
		this.equips.Add((short)HKItemDefine.ItemPostion.LEGS_ARMOR, this.hutui);
		this.equips.Add((short)HKItemDefine.ItemPostion.WAIST, this.yaodai);
		this.equips.Add((short)HKItemDefine.ItemPostion.BRACER, this.hushou);
		this.equips.Add((short)HKItemDefine.ItemPostion.HEAD, this.maozi);
		this.equips.Add((short)HKItemDefine.ItemPostion.AMULET, this.xianglian);
		this.equips.Add((short)HKItemDefine.ItemPostion.FINGER, this.jiezhi);
		this.equips.Add((short)HKItemDefine.ItemPostion.FASHION_WEAPON, this.fashionWeapon);
		this.equips.Add((short)HKItemDefine.ItemPostion.FASHION_COAT, this.fashionCoat);
		this.equips.Add((short)HKItemDefine.ItemPostion.FASHION_WING, this.fashionWing);
		// All eleven slots share clickEquip, which finds the clicked slot through the HKEquipViewL
		// on the sender.
		UIEventListener.Get(this.wuqi.gameObject).onClick = new UIEventListener.VoidDelegate(this.clickEquip);
		UIEventListener.Get(this.xiongjia.gameObject).onClick = new UIEventListener.VoidDelegate(this.clickEquip);
		UIEventListener.Get(this.hutui.gameObject).onClick = new UIEventListener.VoidDelegate(this.clickEquip);
		UIEventListener.Get(this.yaodai.gameObject).onClick = new UIEventListener.VoidDelegate(this.clickEquip);
		UIEventListener.Get(this.hushou.gameObject).onClick = new UIEventListener.VoidDelegate(this.clickEquip);
		UIEventListener.Get(this.maozi.gameObject).onClick = new UIEventListener.VoidDelegate(this.clickEquip);
		UIEventListener.Get(this.xianglian.gameObject).onClick = new UIEventListener.VoidDelegate(this.clickEquip);
		UIEventListener.Get(this.jiezhi.gameObject).onClick = new UIEventListener.VoidDelegate(this.clickEquip);
		UIEventListener.Get(this.fashionWeapon.gameObject).onClick = new UIEventListener.VoidDelegate(this.clickEquip);
		UIEventListener.Get(this.fashionCoat.gameObject).onClick = new UIEventListener.VoidDelegate(this.clickEquip);
		UIEventListener.Get(this.fashionWing.gameObject).onClick = new UIEventListener.VoidDelegate(this.clickEquip);
		this.propertys.Add(17, this.role_power);
		EventDelegate.Add(this.autoEquipBtn.onClick, new EventDelegate.Callback(this.autoEquip));
		// Four buttons share OnBtnClick, which tells them apart through UIButton.current.
		EventDelegate.Add(this.showAttrBtn.onClick, new EventDelegate.Callback(this.OnBtnClick));
		EventDelegate.Add(this.showElementBtn.onClick, new EventDelegate.Callback(this.OnBtnClick));
		EventDelegate.Add(this.fashionBtn.onClick, new EventDelegate.Callback(this.FashionBtnClick));
		EventDelegate.Add(this.normalBtn.onClick, new EventDelegate.Callback(this.normalBtnClick));
		EventDelegate.Add(this.fashionShowBtn.onClick, new EventDelegate.Callback(this.OnBtnClick));
		EventDelegate.Add(this.fashionHideBtn.onClick, new EventDelegate.Callback(this.OnBtnClick));
		Camera cameraByLayer = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetCameraByLayer("UI");
		if (cameraByLayer != null)
		{
			// Scales the hero camera by the UI camera's deviation from size 1. For example, a UI
			// size of 1.2 gives an offset of 0.2, and a hero size of 5 becomes 6. A UI size of 1
			// leaves it unchanged.
			float sizeOffset = cameraByLayer.orthographicSize - 1f;
			this.HeroCamera.orthographicSize += this.HeroCamera.orthographicSize * sizeOffset;
		}
		this.selectGo.SetActive(false);
		HKDebug.Log("初始化装备界面!!!!!", new object[]
		{
			"g",
			"HKDEBUG"
		});
	}

	private void Start()
	{
		// Registers with the guide manager under the full type name. The GuideProgress and
		// GuideClear callbacks do nothing.
		HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().Register(this, base.gameObject, base.GetType().FullName);
	}

	public override void OnOpen()
	{
		this.init();
		BoxCollider2D attrBtnCollider = this.showAttrBtn.GetComponent<BoxCollider2D>();
		if (attrBtnCollider != null)
		{
			// The showAttrBtn hit area is reset on every open, and only when it has a
			// BoxCollider2D.
			attrBtnCollider.size = new Vector2(120f, 100f);
			attrBtnCollider.center = new Vector2(36f, 0f);
		}
	}

	public override void OnClose()
	{
		base.OnClose();
		// The pending coroutine is stopped so the preview is not dressed again after the window
		// has closed.
		this.SaveFashionState();
		base.StopCoroutine("DelayUpdateCloth");
		this.currequipView = null;
		this.selectGo.SetActive(false);
	}

	private void OnEnable()
	{
	}

	public void RefreshAvatar()
	{
		// Unity will not start a coroutine on an inactive object, so a hidden window skips the
		// refresh; init runs it again on the next open.
		if (!base.gameObject.activeInHierarchy)
		{
			return;
		}
		// Stopping by name and then starting restarts the 0.3 s wait. A burst of changes, such as
		// a remove and an add from one exchange, therefore leads to a single dressing.
		base.StopCoroutine("DelayUpdateCloth");
		base.StartCoroutine("DelayUpdateCloth");
	}

	private void SaveFashionState()
	{
		// Reference comparison against the snapshot. If nothing changed, no request is sent and
		// the scene hero is not re-dressed.
		if (this.tempFashionWeapon != HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.FashionWeapon || this.tempFashionCoat != HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.FashionCoat || this.tempFashionWing != HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.FashionWing)
		{
			HKDebug.Log("保存时装配置", new object[]
			{
				"g",
				"HKDEBUG"
			});
			HKRequestManager.getInstance().reqFashionStateSave();
			// Dresses the hero in the scene, not the preview model, with all visible body
			// equipment.
			HKClothManager.ChangeCloth(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.gameObject, HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getAllViewBodyEquip().ToArray(), (HKSpriteDefine.HKPlayerState)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.occupation);
		}
	}

	public void setValue(int key, int value)
	{
		UILabel label;
		if (this.propertys.TryGetValue(key, out label))
		{
			if (key == 17)
			{
				// The power entry is formatted through HKUILableNumberUtil; any other registered
				// key would be written as a plain number.
				HKUILableNumberUtil.IntToLabel(value, label, "#");
			}
			else
			{
				label.text = value + string.Empty;
			}
		}
	}

	public void init()
	{
		// Assassin uses hero_model_2, MoWu uses hero_model_3, and every other state uses
		// hero_model_1.
		if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.playerState == HKSpriteDefine.HKPlayerState.Assassin)
		{
			this.model_3d = this.hero_model_2;
		}
		else if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.playerState == HKSpriteDefine.HKPlayerState.MoWu)
		{
			this.model_3d = this.hero_model_3;
		}
		else
		{
			this.model_3d = this.hero_model_1;
		}
		this.modelMoveListener.model_3d = this.model_3d;
		// The two models not chosen are turned off, and only if they are active.
		if (this.hero_model_1 != this.model_3d && this.hero_model_1.gameObject.activeSelf)
		{
			this.hero_model_1.gameObject.SetActive(false);
		}
		if (this.hero_model_2 != this.model_3d && this.hero_model_2.gameObject.activeSelf)
		{
			this.hero_model_2.gameObject.SetActive(false);
		}
		if (this.hero_model_3 != this.model_3d && this.hero_model_3.gameObject.activeSelf)
		{
			this.hero_model_3.gameObject.SetActive(false);
		}
		if (this.model_3d != null && !this.model_3d.activeSelf)
		{
			this.model_3d.gameObject.SetActive(true);
		}
		this.equipPanel.layer = LayerMask.NameToLayer("UIFront");
		this.model_3d.layer = LayerMask.NameToLayer("UI3DModel");
		// Every slot position, the fashion slots included, is refilled. A null result from
		// getItemByPostion shows that slot's empty background.
		List<short> positions = Enumerable.ToList<short>(this.equips.Keys);
		for (int i = 0; i < positions.Count; i++)
		{
			HKItemDataL itemByPostion = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getItemByPostion(positions[i]);
			HKEquipViewL equipView = this.equips[positions[i]];
			equipView.setData(itemByPostion, positions[i]);
		}
		// RefreshAvatar only schedules the delayed dressing. The power label and the tip markers
		// are updated immediately.
		this.RefreshAvatar();
		this.RefreshShow();
		this.CheckTip();
	}

	public void RefreshShow()
	{
		int power = (int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.power;
		// The effect plays only when the label already holds text and the value has changed. For
		// example, "1200" followed by a power of 1350 stops and replays the effect. The first fill
		// of an empty label is silent. The cast to int truncates any fraction.
		if (!string.IsNullOrEmpty(this.role_power.text) && power.ToString() != this.role_power.text)
		{
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(this.powerPar, false, false);
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(this.powerPar, true, false);
		}
		this.role_power.text = power.ToString();
	}

	public override void exchangeItem(HKItemDataL srcItem, short srcOldPostion, HKItemDataL destItem, short destOldPostion)
	{
		// Both sides of the swap are handled; a slot that srcItem now fills is not cleared again.
		if (srcItem != null)
		{
			// When srcItem leaves a body slot, that slot is cleared. Otherwise, if srcItem moved
			// into a body slot, it is shown there.
			if (HKItemDefine.IsInBody(srcOldPostion))
			{
				this.removeItem(srcOldPostion);
			}
			else if (HKItemDefine.IsInBody(srcItem.postion))
			{
				this.addItem(srcItem);
			}
		}
		if (destItem != null)
		{
			// Trace: src moves from the bag to HEAD, and dest moves from HEAD to the bag. Src is
			// added at HEAD. Dest's old slot is HEAD, which src now holds, so HEAD is not cleared.
			// Dest's new position is not a body slot, so nothing more happens.
			if (HKItemDefine.IsInBody(destOldPostion) && (srcItem == null || srcItem.postion != destOldPostion))
			{
				this.removeItem(destOldPostion);
			}
			else if (HKItemDefine.IsInBody(destItem.postion))
			{
				this.addItem(destItem);
			}
		}
		this.CheckTip();
	}

	public override void updateItem(HKItemDataL data)
	{
		// Only items of the Equip kind refresh the tips; the slot views are not redrawn here.
		if (data == null || data.itemModel.kind != HKItemDefine.ItemKind.Equip)
		{
			return;
		}
		this.CheckTip();
	}

	public override void removeItem(short postion)
	{
		HKEquipViewL equipView;
		if (this.equips.TryGetValue(postion, out equipView))
		{
			equipView.setData(null, postion);
		}
		// An emptied fashion slot has its toggle switched off and made unclickable until addItem
		// enables it again.
		if (postion == (int)HKItemDefine.ItemPostion.FASHION_WEAPON)
		{
			this.weaponToggle.value = false;
			this.weaponToggle.collider2D.enabled = false;
		}
		else if (postion == (int)HKItemDefine.ItemPostion.FASHION_COAT)
		{
			this.coatToggle.value = false;
			this.coatToggle.collider2D.enabled = false;
		}
		else if (postion == (int)HKItemDefine.ItemPostion.FASHION_WING)
		{
			this.wingToggle.value = false;
			this.wingToggle.collider2D.enabled = false;
		}
		this.RefreshAvatar();
		this.CheckTip();
	}

	public override void addItem(HKItemDataL data)
	{
		HKEquipViewL equipView;
		// The data must be non-null. The view, the avatar and the wear sound are updated only for
		// positions in equips, but the toggle and tip logic below still runs.
		if (this.equips.TryGetValue(data.postion, out equipView))
		{
			equipView.setData(data, data.postion);
			this.RefreshAvatar();
			HKAudio.Play("Sound_UI_Item_Wear", 1f);
		}
		UIToggle toggle = null;
		if (data.postion == (int)HKItemDefine.ItemPostion.FASHION_WEAPON)
		{
			toggle = this.weaponToggle;
			toggle.value = true;
			toggle.collider2D.enabled = true;
		}
		else if (data.postion == (int)HKItemDefine.ItemPostion.FASHION_COAT)
		{
			toggle = this.coatToggle;
			toggle.value = true;
			toggle.collider2D.enabled = true;
		}
		else if (data.postion == (int)HKItemDefine.ItemPostion.FASHION_WING)
		{
			toggle = this.wingToggle;
			toggle.value = true;
			toggle.collider2D.enabled = true;
		}
		// When the window or the toggle is not active in the hierarchy, OnEquipToggleChange is
		// called by hand with UIToggle.current set to this toggle. This writes the new item to the
		// hero. current is reset to null afterwards.
		if (toggle != null && (!base.gameObject.activeInHierarchy || !toggle.gameObject.activeInHierarchy))
		{
			UIToggle.current = toggle;
			this.OnEquipToggleChange();
			UIToggle.current = null;
		}
		this.CheckTip();
	}

	private IEnumerator DelayUpdateCloth()
	{
		yield return new WaitForSeconds(0.3f);
		// WingShowOrHide is applied to the preview before ChangeCloth dresses it with every
		// visible body equipment for the hero's occupation.
		HKPlayerL.WingShowOrHide(this.model_3d.transform, -1, false, true);
		HKClothManager.ChangeCloth(this.model_3d, HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getAllViewBodyEquip().ToArray(), (HKSpriteDefine.HKPlayerState)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.occupation);
		// autoEquip sets this flag, and while it is set the suit animation is skipped.
		if (!HKApplicationDefine.autoPutOnEquip.isAutoPutOnIng)
		{
			this.playChangeEquipAction();
		}
		HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.RefershEquipmentFX(this.model_3d, null);
		yield break;
	}

	public void playChangeEquipAction()
	{
		// Plays only when the preview has an Animator. The state is given with its layer prefix.
		if (this.model_3d.GetComponent<Animator>() != null)
		{
			this.model_3d.GetComponent<Animator>().Play("STATE_OTHER.Siut");
		}
	}

	public void clickEquip(GameObject obj)
	{
		HKAudio.Play("Sound_UI_Item_Selected", 1f);
		HKItemDataL itemData = null;
		HKEquipViewL clickedView = obj.GetComponent<HKEquipViewL>();
		// The marker moves only when a different slot is clicked. It is reparented to the slot's
		// parent and takes the slot's local position.
		if (this.currequipView != clickedView)
		{
			this.currequipView = clickedView;
			this.selectGo.SetActive(true);
			this.selectGo.transform.parent = this.currequipView.transform.parent;
			this.selectGo.transform.localPosition = clickedView.transform.localPosition;
		}
		// The item is fetched fresh by slot position. An empty slot broadcasts nothing but still
		// shows the marker.
		itemData = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getItemByPostion(clickedView.equipPostion);
		if (itemData != null)
		{
			HKEventSystem.getInstance().broadcastEvent(HKEventCodeDefine.CODE_1001, itemData);
		}
	}

	public void HideSelectSp()
	{
		this.currequipView = null;
		this.selectGo.SetActive(false);
	}

	public void OnEquipToggleChange()
	{
		// Only the three fashion toggles change hero data. Any other current toggle, or null,
		// still refreshes the avatar and the show/hide buttons.
		UIToggle current = UIToggle.current;
		if (current == this.weaponToggle)
		{
			if (current.value)
			{
				// Copies the slot view's data, so turning on a toggle for an empty slot assigns
				// null.
				HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.FashionWeapon = this.fashionWeapon.data;
			}
			else
			{
				HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.FashionWeapon = null;
			}
		}
		else if (current == this.coatToggle)
		{
			if (current.value)
			{
				HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.FashionCoat = this.fashionCoat.data;
			}
			else
			{
				HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.FashionCoat = null;
			}
		}
		else if (current == this.wingToggle)
		{
			if (current.value)
			{
				HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.FashionWing = this.fashionWing.data;
			}
			else
			{
				HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.FashionWing = null;
			}
		}
		this.RefreshAvatar();
		this.RefreshFashionBenState();
	}

	private void RefreshFashionBenState()
	{
		// The show button appears when any equipped fashion item is switched off; otherwise the
		// hide button appears. The other button is parked at y -1000 instead of being deactivated.
		// For example, a coat with coatToggle off brings the show button to the origin.
		if ((this.fashionWeapon.data != null && !this.weaponToggle.value) || (this.fashionCoat.data != null && !this.coatToggle.value) || (this.fashionWing.data != null && !this.wingToggle.value))
		{
			this.fashionShowBtn.transform.localPosition = new Vector3(0f, 0f, 0f);
			this.fashionHideBtn.transform.localPosition = new Vector3(0f, -1000f, 0f);
		}
		else
		{
			this.fashionShowBtn.transform.localPosition = new Vector3(0f, -1000f, 0f);
			this.fashionHideBtn.transform.localPosition = new Vector3(0f, 0f, 0f);
		}
	}

	public void OnBtnClick()
	{
		UIButton current = UIButton.current;
		if (current == this.fashionShowBtn)
		{
			// Only toggles whose slot holds an item are changed, so empty slots stay off.
			if (this.fashionWeapon.data != null)
			{
				this.weaponToggle.value = true;
			}
			if (this.fashionCoat.data != null)
			{
				this.coatToggle.value = true;
			}
			if (this.fashionWing.data != null)
			{
				this.wingToggle.value = true;
			}
		}
		else if (current == this.fashionHideBtn)
		{
			if (this.fashionWeapon.data != null)
			{
				this.weaponToggle.value = false;
			}
			if (this.fashionCoat.data != null)
			{
				this.coatToggle.value = false;
			}
			if (this.fashionWing.data != null)
			{
				this.wingToggle.value = false;
			}
		}
		else if (current == this.showAttrBtn)
		{
			HKEventSystem.getInstance().broadcastEvent(HKEventCodeDefine.CODE_1002, null);
		}
		else if (current == this.showElementBtn)
		{
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.ElementPropertyWindow, false);
		}
	}

	private void normalBtnClick()
	{
		// When one of these windows is open, events 1006 and 1003 are broadcast and the switch
		// waits for tweenDuration_HeroDetailInfo. Fashion state is saved only after the switch.
		if (HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.PropertyInfoWindow) || HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.EquIpItemTipsWindow))
		{
			HKEventSystem.getInstance().broadcastEvent(HKEventCodeDefine.CODE_1006, null);
			HKEventSystem.getInstance().broadcastEvent(HKEventCodeDefine.CODE_1003, null);
			HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(HKUIDefine.tweenDuration_HeroDetailInfo, delegate
			{
				this.ShowNormalUI();
				this.SaveFashionState();
			});
		}
		else
		{
			this.ShowNormalUI();
			this.SaveFashionState();
		}
	}

	public void ShowNormalUI()
	{
		HKHeroDetailedInfoWindow window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKHeroDetailedInfoWindow>(HKUIDefine.WindowType.HeroDetailedInfoWindow, false);
		window.ChangeTitleLabel("背包");
		for (int i = 0; i < this.fashionGoList.Count; i++)
		{
			this.fashionGoList[i].SetActive(false);
		}
		for (int j = 0; j < this.normalGoList.Count; j++)
		{
			this.normalGoList[j].SetActive(true);
		}
		// Closes the fashion window and broadcasts event 1066 with the Equip pack style.
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.FashionEquipWindow, true);
		HKEventSystem.getInstance().broadcastEvent(HKEventCodeDefine.CODE_1006, null);
		HKEventSystem.getInstance().broadcastEvent(HKEventCodeDefine.CODE_1003, null);
		HKEventSystem.getInstance().broadcastEvent(1066, HKPackDefine.Style.Equip);
	}

	private void FashionBtnClick()
	{
		if (HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.PropertyInfoWindow) || HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.EquIpItemTipsWindow))
		{
			HKEventSystem.getInstance().broadcastEvent(HKEventCodeDefine.CODE_1006, null);
			HKEventSystem.getInstance().broadcastEvent(HKEventCodeDefine.CODE_1003, null);
			HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(HKUIDefine.tweenDuration_HeroDetailInfo, delegate
			{
				this.ShowFashionUI();
			});
		}
		else
		{
			this.ShowFashionUI();
		}
	}

	public void ShowFashionUI()
	{
		for (int i = 0; i < this.normalGoList.Count; i++)
		{
			this.normalGoList[i].SetActive(false);
		}
		for (int j = 0; j < this.fashionGoList.Count; j++)
		{
			this.fashionGoList[j].SetActive(true);
		}
		// The bag window is closed before the fashion window is fetched and placed under the info
		// window's left anchor, with scale and position reset.
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.BagWindow, true);
		HKEventSystem.getInstance().broadcastEvent(HKEventCodeDefine.CODE_1006, null);
		HKEventSystem.getInstance().broadcastEvent(HKEventCodeDefine.CODE_1003, null);
		GameObject window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.FashionEquipWindow, true);
		HKHeroDetailedInfoWindow infoWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKHeroDetailedInfoWindow>(HKUIDefine.WindowType.HeroDetailedInfoWindow, false);
		infoWindow.ChangeTitleLabel("时装");
		window.transform.parent = infoWindow.left.transform;
		window.transform.localScale = Vector3.one;
		window.transform.localPosition = Vector3.zero;
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.FashionEquipWindow, false);
		// The onChange lists are cleared, the toggle values are set from the hero's current
		// fashion items, and only then is OnEquipToggleChange added. Setting the initial values
		// therefore runs with no handler attached.
		this.weaponToggle.onChange.Clear();
		this.coatToggle.onChange.Clear();
		this.wingToggle.onChange.Clear();
		// This snapshot is what SaveFashionState later compares against.
		this.tempFashionWeapon = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.FashionWeapon;
		this.tempFashionCoat = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.FashionCoat;
		this.tempFashionWing = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.FashionWing;
		this.weaponToggle.value = (this.tempFashionWeapon != null);
		this.coatToggle.value = (this.tempFashionCoat != null);
		this.wingToggle.value = (this.tempFashionWing != null);
		EventDelegate.Add(this.weaponToggle.onChange, new EventDelegate.Callback(this.OnEquipToggleChange));
		EventDelegate.Add(this.coatToggle.onChange, new EventDelegate.Callback(this.OnEquipToggleChange));
		EventDelegate.Add(this.wingToggle.onChange, new EventDelegate.Callback(this.OnEquipToggleChange));
		// A toggle can be clicked only when its fashion slot holds an item.
		this.weaponToggle.collider2D.enabled = (this.fashionWeapon.data != null);
		this.coatToggle.collider2D.enabled = (this.fashionCoat.data != null);
		this.wingToggle.collider2D.enabled = (this.fashionWing.data != null);
		this.RefreshFashionBenState();
	}

	public void autoEquip()
	{
		// Nothing happens when the auto-equip module is not open.
		if (!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.AutoEquip, true))
		{
			return;
		}
		HKRequestManager.getInstance().reqAutoPutOnEquip();
		HKDebug.Log("一键装备!!", new object[]
		{
			"g",
			"HKDEBUG"
		});
		// Stores the power before the request and raises the flag that DelayUpdateCloth reads. The
		// better-equipment map is also emptied.
		HKApplicationDefine.autoPutOnEquip.beforePower = (int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.power;
		HKApplicationDefine.autoPutOnEquip.isAutoPutOnIng = true;
		HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().betterEquipDict.Clear();
	}

	public void CheckTip()
	{
		// The auto-equip marker needs both the open module and better equipment anywhere. The
		// fashion marker shows when betterEquipDict holds any of the three fashion positions.
		this.autoEquipBtn.GetComponent<HKUIButton>().IsShowTips = (HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.AutoEquip) && HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().CheckBetterEquip_All_Tip());
		Dictionary<int, HKItemDataL> betterEquips = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().betterEquipDict;
		bool isShowTips = betterEquips.ContainsKey((int)HKItemDefine.ItemPostion.FASHION_WEAPON) || betterEquips.ContainsKey((int)HKItemDefine.ItemPostion.FASHION_WING) || betterEquips.ContainsKey((int)HKItemDefine.ItemPostion.FASHION_COAT);
		this.fashionBtn.GetComponent<HKUIButton>().IsShowTips = isShowTips;
	}

	/// <summary>
	/// Guide callbacks for the registration made in Start; both bodies are empty.
	/// </summary>
	public void GuideProgress(HKGuideBaseData _baseData)
	{
	}

	public void GuideClear()
	{
	}
}
