/*
 * Fills the ladder challenge panel with the player's own profile on the left and a rival's on the
 * right, then lets the player challenge that rival or open either hero's detail window.
 * SetHeroInfo must run first: it stores the rival, fills both headers, and hides every lineup slot
 * and the fight button. SetMyEmployeeData and SetRivalEmployeeData then fill the two lineup grids.
 * The rival call is what shows the fight button again, unless the rival is on top.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
/// <summary>
/// 天梯对战界面
/// </summary>
public class HKLadderFightInfoUI: MonoBehaviour {
	
	public UISprite maskBg;
	
	public UIButton fightBtn;
	//左边我的信息
	public UILabel nameLabel;
	
	public UISprite headIcon;
	
	public UILabel levelLabel;
	
	public UILabel pwoerLabel;
	
	public UILabel employeeCountLabel;
	
	public UIGrid employeeGrid;
	
	public List<HKEmployeeItem> employeeItemList;
	//右边对方的信息
	public UILabel nameLabel2;
	
	public UISprite headIcon2;
	
	public UILabel levelLabel2;
	
	public UILabel pwoerLabel2;
	
	public UILabel employeeCountLabel2;
	
	public UIGrid employeeGrid2;
	
	public List<HKEmployeeItem> employeeItemList2;
	
	/// <summary>
	/// Set by SetHeroInfo and read by OnBtnClick, OnHeadIconClick and SetRivalEmployeeData, so none
	/// of them may run before that call.
	/// </summary>
	HKLadderVo rivalInfo;
	//英雄数据
	HKSpriteData heroData;
	
	
	void Awake() {
		EventDelegate.Add(fightBtn.onClick, OnBtnClick);
		UIEventListener.Get(maskBg.gameObject).onClick += OnUIClose;
		// One handler serves both head icons and tells them apart by the clicked object.
		UIEventListener.Get(headIcon.gameObject).onClick += this.OnHeadIconClick;
		UIEventListener.Get(headIcon2.gameObject).onClick += this.OnHeadIconClick;
		
	}
	//——————UI事件——————
	void OnUIClose(GameObject go) {
		// Hides the panel by moving it to local x 6000 instead of deactivating it, so the handlers
		// added in Awake and the stored rival stay in place.
		this.transform.localPosition = new Vector3(6000f, 0f, 0f);
	}
	
	private void OnHeadIconClick(GameObject go) {
		// The left icon requests the player's own hero id and the right icon the rival's hero id;
		// both pass 2 as the second argument.
		if (go == this.headIcon.gameObject) {
			HKRequestManager.getInstance().reqOtherHeroInfoData(this.heroData.id, 2);
		} else if (go == this.headIcon2.gameObject) {
			HKRequestManager.getInstance().reqOtherHeroInfoData(this.rivalInfo.heroData.heroId, 2);
		}
		// Registers LadderWindow with the UI manager against OtherHeroDetailInfo and clears
		// HKLadderWindow.IsRefresh.
		HKLadderWindow.IsRefresh = false;
		List<HKUIDefine.WindowType> reopenWindows = new List<HKUIDefine.WindowType>();
		reopenWindows.Add(HKUIDefine.WindowType.LadderWindow);
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddReopenWindow(
			HKUIDefine.WindowType.OtherHeroDetailInfo,
			reopenWindows, false);
	}
	
	void OnBtnClick() {
		// A top rival cannot be challenged; SetRivalEmployeeData also keeps the button hidden for
		// it.
		if (rivalInfo.isTop) {
			return;
		}
		// At least 10 PVP vigor is required; below that a tip is shown and no request is sent.
		if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.currPVPVigor < 10) {
			HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(
				"精力值不足无法挑战其他玩家", false);
			return;
		}
		HKDebug.Log("挑战玩家: " + rivalInfo.heroData.heroName, "g", "HKDEBUG");
		// The challenge request identifies the rival by ranking, not by hero id.
		HKRequestManager.getInstance().ReqLadderBattleReady(rivalInfo.ranking);
	}
	
	public void SetHeroInfo(HKLadderVo _rivalInfo) {
		// Children are moved to the UIFront layer only when the root is not already on it, so
		// repeat calls skip the walk.
		if (this.transform.gameObject.layer != LayerMask.NameToLayer("UIFront")) {
			//设置动态图层
			List<Transform> list = HKFindTools.GetAllChildren(this.transform);
			for (int i = 0; i < list.Count; i++) {
				list[i].gameObject.layer = LayerMask.NameToLayer("UIFront");
			}
		}
		// Stays hidden until SetRivalEmployeeData receives the rival's lineup.
		this.fightBtn.gameObject.SetActive(false);
		this.rivalInfo = _rivalInfo;
		heroData = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data;
		this.nameLabel.text = heroData.m_name_i18n;
		this.levelLabel.text = heroData.level + string.Empty;
		this.pwoerLabel.text = heroData.power + string.Empty;
		HKIconManager.SetImage(this.headIcon, HKAtlasDefine.COMMON_ICON, 
			HKIconDefine.getHeadIconByOcc(heroData.occupation), false);
		List<HKEmployeeVo> data = HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().employeeLayoutList;
		// Caps the shown count at 5: with 7 stored employees the label reads 5 / 5.
		this.employeeCountLabel.text = string.Format("[c7e8ef]我的阵容   {0}  [2fdcd6]/[-]  5[-]", data.Count > 5 ? 5 : data.Count);
		for (int i = 0, max = this.employeeItemList.Count; i < max; i++) {
			this.employeeItemList[i].gameObject.SetActive(false);
		}
		this.employeeGrid.repositionNow = true;
		this.nameLabel2.text = rivalInfo.heroData.heroName;
		this.levelLabel2.text = rivalInfo.heroData.level + string.Empty;
		this.pwoerLabel2.text = rivalInfo.heroData.power + string.Empty;
		HKIconManager.SetImage(this.headIcon2, HKAtlasDefine.COMMON_ICON,
			HKIconDefine.getHeadIconByOcc(rivalInfo.heroData.occupation), false);
		// The rival's count and grid stay blank until SetRivalEmployeeData runs.
		this.employeeCountLabel2.text = string.Empty;
		this.employeeGrid2.gameObject.SetActive(false);
		for (int i = 0, max = this.employeeItemList2.Count; i < max; i++) {
			this.employeeItemList2[i].gameObject.SetActive(false);
		}
	}
	
	public void SetMyEmployeeData(List<HKEmployeeVo> employeeLayoutList) {
		this.employeeCountLabel.text = string.Format("[c7e8ef]我的阵容   {0}  [2fdcd6]/[-]  5[-]", employeeLayoutList.Count);
		// Entries beyond the available slots are skipped; each used slot is activated before
		// SetData fills it.
		for (int i = 0; i < employeeLayoutList.Count; i++) {
			if (i < this.employeeItemList.Count) {
				if (!this.employeeItemList[i].gameObject.activeSelf) {
					this.employeeItemList[i].gameObject.SetActive(true);
				}
				this.employeeItemList[i].SetData(employeeLayoutList[i]);
			}
		}
		this.employeeGrid.gameObject.SetActive(true);
		this.employeeGrid.repositionNow = true;
	}
	
	public void SetRivalEmployeeData(List<HKEmployeeVo> rivalEmployeeLayoutList) {
		if(!rivalInfo.isTop) {
			this.fightBtn.gameObject.SetActive(true);
		}
		// Works on a copy, so removing hero entries never changes the caller's list.
		List<HKEmployeeVo> rivalList = new List<HKEmployeeVo>(rivalEmployeeLayoutList);
		for (int i = 0; i < rivalList.Count; i++) {
			
			if (rivalList[i].type == EmployeeType.Hero) {
				rivalList.RemoveAt(i);
				// After RemoveAt, i-- rechecks the index that now holds the next element; types
				// [Hero, Hero, X] leave only [X].
				i--;
			}
		}
		for (int i = 0; i < rivalList.Count; i++) {
			if (i < this.employeeItemList2.Count) {
				if (!this.employeeItemList2[i].gameObject.activeSelf) {
					this.employeeItemList2[i].gameObject.SetActive(true);
				}
				this.employeeItemList2[i].SetData(rivalList[i]);
			}
		}
		this.employeeGrid2.gameObject.SetActive(true);
		this.employeeGrid2.repositionNow = true;
		// The count is taken after heroes are removed, so only non-hero entries are counted.
		this.employeeCountLabel2.text = string.Format("[c7e8ef]对手阵容   {0}  [2fdcd6]/[-]  5[-]", rivalList.Count);
	}
}
