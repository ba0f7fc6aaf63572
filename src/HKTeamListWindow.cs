/*
 * Team list window: it shows one pooled row per team and keeps the create, join and invite buttons
 * and the team bonus text in step with the shared HKTeamListNetData singleton. It also tracks one
 * selected hero head. SetData rebuilds the whole list, while RemoveTeam, AddTeamItem and
 * ChangeTeamItem patch single rows, and each of them refreshes the bonus text through
 * ShowTeamBuff. Rows are only hidden, never destroyed, and hidden rows in itemList are reused
 * before a new one is loaded. Button presses and row events become HKRequestManager requests, and
 * OnOpen and OnClose report the window's shown state to the server.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class HKTeamListWindow : HKUIWindowBase, HKGuideCommpant
{
    public UIPanel panel;
    public UIGrid table;
    /// <summary>
    /// Number of active rows, maintained by hand in SetData, RemoveTeam and AddTeamItem; it drives
    /// the no-team label and the slider reset.
    /// </summary>
    private int teamItemListCount = 0;

    public UISlider slider;
	public UISprite  sprite_DragScroll;
	public GameObject leftContainer;

	public HKSocialTipManager chatTipManager;
	/// <summary>
	/// 0 means no hero is selected, and the remove button does nothing in that case.
	/// </summary>
	private int selectHeroId;
	private Transform selectHeroTs;
	public UILabel label_TeamAddBuff;

	public UIButton btnInvite;
	public UILabel inviteBtnLabel;
	public UIButton btnJoin;
	public UIButton btnCreate;

    public UISprite spriteSelect;
    public UIButton btnRemoveHero;
    public UILabel labelNoTeam;

    string teamAddBuffStr = string.Empty;

	/// <summary>
	/// Pool of row components; inactive entries are free slots reused by SetData and AddTeamItem.
	/// </summary>
	private List<HKTeamItem> itemList = new List<HKTeamItem>();

	void Start() {

		HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().Register(this, this.gameObject, this.GetType().FullName);

		// All four buttons share OnBtnClick, which tells them apart through UIButton.current.
		EventDelegate.Add(btnJoin.onClick, OnBtnClick);
		EventDelegate.Add(btnCreate.onClick, OnBtnClick);
		EventDelegate.Add(btnInvite.onClick, OnBtnClick);
        EventDelegate.Add(btnRemoveHero.onClick, OnBtnClick);

		GetTeamAddBuffStr();

        chatTipManager.CheckMsgTipData();
        chatTipManager.gameObject.SetActive(HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.Chat));
        chatTipManager.openChatWinCallBacll = OpenChatWin;

        // Invite starts hidden; SetInviteBtnState decides its visibility later.
        btnInvite.gameObject.SetActive(false);
    }

	public override void OnOpen (){
		teamItemListCount = 0;
		// Reports the window as shown (1) for the current team type; OnClose sends 0 for the same
		// type.
		HKRequestManager.getInstance().TeamWinShowState(HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().teamType ,1);
		chatTipManager.ShowDotTip();

		// Team type 3 gets a clip region 106 units shorter with its centre raised by 53, and the
		// drag sprite is resized to match.
		if(HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().teamType == 3){
			panel.baseClipRegion = new Vector4(-257f,30f,1226f,764f);
			sprite_DragScroll.height = 765;
		}else{
			panel.baseClipRegion = new Vector4(-257f,-23f,1226f,870f);
			sprite_DragScroll.height = 866;
		}

	}

	public override void OnClose (){
		HKRequestManager.getInstance().TeamWinShowState(HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().teamType ,0);
		ClearSelect();
	}

	private void OpenChatWin(HKChatWindow _chatWin){
		if(_chatWin != null){
			_chatWin.contactsUI.AnchorChannel(HKSocialDefine.ChatChannel.TeamChat);
		}
	}


	private void OnBtnClick(){
		UIButton btn = UIButton.current;
		
		if(btn == btnInvite){
			// Invites go to world chat for type 1 and to guild chat for type 2; other types send
			// nothing.
			if(HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().teamType == 1){
				HKRequestManager.getInstance().SendChatMessage(HKSocialDefine.ChatChannel.WorldChat, 0,HKSocialDefine.ChatType.TeamInvite,null);
			}else if(HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().teamType == 2){
				HKRequestManager.getInstance().SendChatMessage(HKSocialDefine.ChatChannel.GuildChat, 0,HKSocialDefine.ChatType.TeamInvite,null);
			}
		}else if(btn == btnJoin){
			HKRequestManager.getInstance().TeamQuickJoin(HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().teamType);
		}else if(btn == btnCreate){
			HKRequestManager.getInstance().TeamCreate(HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().teamType);
		}else if(btn == btnRemoveHero){
            if (selectHeroId == 0) return;
            HKRequestManager.getInstance().TeamRemoveHero(selectHeroId);
		}
	}

    public void ReqCloseWindow(System.Action<bool> _isClose)
    {
        // Closing needs confirmation only while guildTeamHeroList is non-empty. The team particles
        // are hidden while the dialog is up and restored if the close is refused.
        if (HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().guildTeamHeroList.Count > 0)
        {
            HKSingletonMonoBehaviour<HKGuildTeamManager>.GetInstance().ChangeGuildTeamWinParticles(false);
            HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openCommonDialogWindow(
                (r, j) =>
                {
                    // A true result leaves the team through OnExitClick and lets the window close;
                    // any other result keeps it open.
                    if (r)
                    {
                        OnExitClick();
                        _isClose(true);
                    }
                    else
                    {
                        _isClose(false);
                        HKSingletonMonoBehaviour<HKGuildTeamManager>.GetInstance().ChangeGuildTeamWinParticles(true);
                    }
                },
                "是否退出队伍并离开组队界面",
                null, "取   消", "确   认");
        }else
        {
            _isClose(true);
        }
    }

	void GetTeamAddBuffStr(){
		// Caches the description of a fixed buff entry that serves as the guild team bonus text;
		// ShowTeamBuff fetches it again while the cache is still empty.
		teamAddBuffStr = HKSingletonMonoBehaviour<HKBuffDataManager>.GetInstance().GetBuffDataById(5001,1).buff_des_i18n;
	}

	void ShowTeamBuff(){
        labelNoTeam.gameObject.SetActive(teamItemListCount < 1);
        ChangeSelectItem();
        if (HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().teamType == 2)
        {
            if (teamAddBuffStr.Length == 0)
            {
                GetTeamAddBuffStr();
            }
            // The guild bonus reads as active only with exactly three heroes in the team, and the
            // NGUI colour tag switches with it.
            bool isActivation = HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().guildTeamHeroList.Count == 3;
            label_TeamAddBuff.text = string.Format("[{0}]{1}（{2}）", isActivation ? "C6E7F1" : "5D6E76", teamAddBuffStr, isActivation ? "已激活" : "未激活");
        }
        else if (HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().teamType == 1)
        {
            int myTeamHeroNum = HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().guildTeamHeroList.Count;
            System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
            strBuilder.AppendFormat("[7eadb8]");

            if (myTeamHeroNum > 0)
            {
                // Multiplier by member count: 1, 2 or 3 members pick the matching parameter, and
                // any larger count falls back to the one-member value. With no members, the
                // current-multiplier part is left out.
                float rewardMultiplier = myTeamHeroNum == 1 ? HKGameParam.world_boss_add_radion_one : (myTeamHeroNum == 2 ? HKGameParam.world_boss_add_radion_two : (myTeamHeroNum == 3 ? HKGameParam.world_boss_add_radion_three : HKGameParam.world_boss_add_radion_one));
                strBuilder.AppendFormat("当前奖励倍数： [2fdcd6]{0}[-] 倍，", rewardMultiplier);
            }
            strBuilder.AppendFormat("2人组队 [2fdcd6]{0}[-] 倍奖励，3人组队 [2fdcd6]{1}[-] 倍奖励", HKGameParam.world_boss_add_radion_two, HKGameParam.world_boss_add_radion_three);
            label_TeamAddBuff.text = strBuilder.ToString(); 
        }
        else if (HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().teamType == 3)
        {
            label_TeamAddBuff.text = string.Empty;
        }
    }

    void ChangeSelectItem()
	{

		// With fewer than three rows, the slider is reset to 0.
		if(teamItemListCount < 3){
			slider.value = 0;
		}
    }

	public void SetData(List<TeamItem> list){

		teamItemListCount = list.Count;

		SetButtonState();

		// Pooled row i shows list[i], and rows beyond list.Count are hidden. For example, 5 pooled
		// rows and 3 teams leave rows 3 and 4 inactive.
		for (int i = 0; i < list.Count; i++) {

			HKTeamItem _item;
			if (itemList.Count > i) {
				_item = itemList[i];
				_item.gameObject.SetActive (true);
			}else {
				_item = InstantiateItem();
				itemList.Add(_item);
			}
            // The row's GameObject name carries the order id; ChangeTeamItem parses it back and
            // may flip its sign.
            _item.name = list[i].orderId.ToString();
			_item.SetData (list [i]);
		}

		if (list.Count < itemList.Count) {
			for(int i = list.Count; i < itemList.Count; i++ ){
				itemList[i].gameObject.SetActive (false);
			}
		}

		ShowTeamBuff();
		table.Reposition();
		slider.value = 0;
    }

	private HKTeamItem InstantiateItem(){
		GameObject itemPrefab = HKResLoad.GetInstance().Load("TeamItem", true, AssetBundleType.Prefab, "HKUI/Prefab/Team", true) as GameObject;
		HKTeamItem tempItem = itemPrefab.GetComponent<HKTeamItem>() ;
		// The loaded row is parented under the grid with zero position and unit scale. Its event
		// handlers are attached once here and stay attached while the row sits in the pool.
		tempItem.transform.parent = table.transform;
		tempItem.transform.localPosition = Vector3.zero;
		tempItem.transform.localScale = Vector3.one;
		
		tempItem.OnExitClick += OnExitClick;
		tempItem.OnGoFightClick += OnGoFightClick;
		tempItem.OnHeadClick += OnHeadClick;
		tempItem.OnJiaHaoClick += OnJiaHaoClick;
		tempItem.OnJoinClick += OnJoinClick;
		
		return tempItem;
	}

    private void ChangeSelectHero(Transform tr,bool isSelect)
    {
        // A selected head hides its Label_Name child, and deselecting shows it again.
        tr.FindChild("Label_Name").gameObject.SetActive(!isSelect);
    }

	private void ClearSelect(){
        ClearSelectHero();
	}

    void ClearSelectHero()
    {
        if (selectHeroTs != null) ChangeSelectHero(selectHeroTs, false);
        selectHeroId = 0;
        selectHeroTs = null;
        spriteSelect.gameObject.SetActive(false);
    }

	public void OnExitClick(){
        if (HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().guildTeamHeroList.Count > 0)
        {
            // Exit is requested only while guildTeamHeroList has members.
            HKRequestManager.getInstance().TeamExit();
        }
	}

    private void OnGoFightClick(string _managerHeroId)
    {
        // Type 1 sends the apply request for the world boss scene; every other type sends the
        // direct enter request.
        if (HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().teamType == 1)
        {
            HKRequestManager.getInstance().reqApplayEnterWorldBossScene();
        }else
            HKRequestManager.getInstance().EnterWorldBossScene();
    }


    private void OnJoinClick(string _managerHeroId)
    {
        HKRequestManager.getInstance().TeamJoin(HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().teamType, _managerHeroId, 1);
	}

	private void OnHeadClick(Transform tr , int heroId){

        // Clicking the head that is already selected turns the selection off.
        if (selectHeroId == heroId)
        {
            ClearSelectHero();
            return;
        }

        if (selectHeroTs != null) ChangeSelectHero(selectHeroTs, false);
        selectHeroTs = tr;
        selectHeroId = heroId;

        ChangeSelectHero(selectHeroTs, true);
        // The selection marker is re-parented under the clicked head and centred on it.
        spriteSelect.transform.parent = tr;
        spriteSelect.transform.localPosition = Vector3.zero;
        spriteSelect.gameObject.SetActive(true);
    }

	private void OnJiaHaoClick(){
		HKSingletonMonoBehaviour<HKHeroListManager>.GetInstance().SendTeamInviteList();
    }

    public void SetButtonState()
    {
        // Create and join are shown only while myTeamID is empty.
        bool isJoined = HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().myTeamID.Length == 0;
        btnCreate.gameObject.SetActive(isJoined);
        btnJoin.gameObject.SetActive(isJoined);
    }

	public void SetInviteBtnState(){

		int tempInviteType = HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().teamType;
        
        // Visible only for types other than 3, and only when IsTeamManager accepts the local
        // hero's id.
        btnInvite.gameObject.SetActive(tempInviteType != 3 && HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().IsTeamManager (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance ().Hero.Data.id));
		
		if(tempInviteType == 1){
			inviteBtnLabel.text = "世界邀请";
		}else if(tempInviteType == 2){
			inviteBtnLabel.text = "公会邀请";
		}
	}

	public void RemoveTeam(string _teamID){

		bool has = false;
		HKTeamItem tempItem = null;
		// Scans active rows only. has is needed because after a miss tempItem still holds the last
		// row scanned.
		for (int i = 0,length = itemList.Count; i < length; i++) {
			tempItem = itemList[i];
			if(tempItem.gameObject.activeInHierarchy){
				if(_teamID == tempItem.teamID){
					has = true;
					break;
				}
			}
        }

        if (!has || tempItem == null) return;

        tempItem.gameObject.SetActive(false);
		table.Reposition();
		teamItemListCount--;

        ShowTeamBuff();

        if(selectHeroTs != null){
			// Selection is dropped if the removed team contained the selected hero.
			if(tempItem.currTeamItem.teamHeroItemList.Where(l=>l.heroId == selectHeroId).Count() > 0){
				ClearSelectHero();
			}
		}
	}

	public void AddTeamItem(TeamItem teamItem){

		HKTeamItem tempItem = null;

		for (int i = 0,length = itemList.Count; i < length; i++) {
			// The first inactive pooled row is reused; a new row is loaded only when every pooled
			// row is active.
			if(!itemList[i].gameObject.activeInHierarchy){
				tempItem = itemList[i];
				break;
			}
		}

		if (tempItem != null) {
			tempItem.gameObject.SetActive(true);
			tempItem.SetData(teamItem);
		}else {
			tempItem = InstantiateItem();
			itemList.Add(tempItem);
			tempItem.SetData(teamItem);
		}
        tempItem.name = teamItem.orderId.ToString();

		teamItemListCount++;
		table.Reposition();

        ShowTeamBuff();
	}

	public void ChangeTeamItem(TeamItem teamItem){
		bool has = false;
		HKTeamItem tempItem = null;
		for (int i = 0,length = itemList.Count; i < length; i++) {
			tempItem = itemList[i];
			if(tempItem.gameObject.activeInHierarchy){
				if(teamItem.teamID == tempItem.teamID){
					has = true;
					break;
				}
			}
        }

        if (!has || tempItem == null) return;

        int index = int.Parse(tempItem.name);
        bool isordersort = false;
        // The sign of the stored order id follows myTeamID: with a non-empty id a positive order
        // is negated, and with an empty one a negative order is made positive. For example, name
        // "5" with myTeamID set becomes -5 and the grid repositions; an order whose sign already
        // matches is kept and no reposition happens.
        if(HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().myTeamID.Length > 0 && index > 0)
        {
            isordersort = true;
            index = 0 - index;
        }
        else if(HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().myTeamID.Length == 0 && index < 0)
        {
            isordersort = true;
            index *= -1;
        }
        teamItem.orderId = index;
        tempItem.name = index.ToString();

        tempItem.SetData(teamItem);
        if(isordersort)
        {
            table.Reposition();
        }
        ShowTeamBuff();


        if (selectHeroTs != null)
        {
            // Selection is cleared when the selected head's name no longer equals the selected id,
            // or when the updated team no longer holds that hero.
            if (selectHeroId.ToString() != selectHeroTs.name || 
                tempItem.currTeamItem.teamHeroItemList.Where(l=> l.heroId == selectHeroId).Count() == 0)
            {
                ClearSelectHero();
            }
        }

    }

    public void ChangeItemBtns()
    {
        HKTeamItem item = null;
        for (int i = 0, length = itemList.Count; i < length; i++)
        {
            item = itemList[i];
            if (item.gameObject.activeInHierarchy)
            {
                // Only active rows refresh their buttons; hidden pooled rows are skipped.
                item.SetButtonState();
            }
        }
    }

    /// <summary>
    /// Required by HKGuideCommpant; nothing happens here for this window.
    /// </summary>
    public void GuideProgress(HKGuideBaseData _baseData)
    {
        
    }

    public void GuideClear()
    {
        
    }
}

/// <summary>
/// Plain data holder for a player's id, job, name, grade and fight number.
/// </summary>
public class PlayerItemModel{
	public int id;
	public int job;
	public string MemberName;
	public int grade;
	public int fightNum;
}
