/*
 * Shows another player's profile panel. SetData fills the labels from an HKOtherHeroInfoData,
 * picks which buttons appear, activates the panel and keeps the data for later clicks. Start wires
 * both buttons to OnBtnClick, which checks that the friends module is open and consults the
 * friends list manager before sending a friend request or opening chat. SetData must run before
 * any click, since OnBtnClick reads the stored data.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKOtherHeroProperty : MonoBehaviour
{
	public UISprite headIco;

	public UILabel name;

	public UILabel vipLabel;

	public UILabel titleLvLabel;

	public UILabel job;

	public UILabel capacity;

	public UILabel level_now;

	public UILabel max_hp;

	public UILabel attack;

	public UILabel defence;

	public UILabel max_soul;

	public UILabel crt;

	public UILabel crt_resistance;

	public UILabel crt_magnification;

	public UILabel crt_magnification_reduction;

	public UILabel fire;

	public UILabel thunder;

	public UILabel poison;

	public UILabel light;

	public UILabel ice;

	public UILabel wind;

	public UIGrid btn_grid;

	public UIButton addBtn;

	public UIButton talkBtn;

	public UIScrollBar scrollBar;

	public SpringPanel spring;

	public GameObject closeGo;

	private long currExp;

	private long nextLevelExp;

	/// <summary>
	/// Set by SetData; OnBtnClick and the confirmation dialog callback both read its heroId.
	/// </summary>
	private HKOtherHeroInfoData data;

	private void Start()
	{
		// Both buttons share one handler, which tells them apart through UIButton.current.
		EventDelegate.Add(addBtn.onClick, OnBtnClick);
		EventDelegate.Add(talkBtn.onClick, OnBtnClick);
	}

	public void SetData(HKOtherHeroInfoData _data)
	{
		bool isFriend = HKSingletonMonoBehaviour<HKFriendsListDataManager>.GetInstance().Exist_Friend(_data.heroId);
		// Add shows only for players who are neither friends nor the local hero; talk shows for
		// anyone except the local hero.
		addBtn.gameObject.SetActive(!isFriend && _data.heroId != HKSpriteManager.heroId);
		talkBtn.gameObject.SetActive(_data.heroId != HKSpriteManager.heroId);
		base.gameObject.SetActive(true);
		data = _data;
		name.text = data.heroName;
		// NGUI colour markup wraps the prefix and the value separately, so level 35 renders "Lv."
		// and "35" in two colours.
		titleLvLabel.text = "[7eadb8]Lv.[-][c7e8ef]" + data.level + "[-]";
		vipLabel.text = string.Empty;
		capacity.text = data.power + string.Empty;
		level_now.text = "[7eadb8]Lv.[-][c7e8ef]" + data.level + "[-]";
		string headStrByOcc = HKIconDefine.getHeadIconByOcc(data.occupation);
		HKIconManager.SetImage(headIco, HKAtlasDefine.COMMON_ICON, headStrByOcc);
		job.text = HKSpriteDefine.GetOccName((HKSpriteDefine.HKPlayerState)data.occupation);
		max_hp.text = data.hp_max + string.Empty;
		attack.text = data.attack + string.Empty;
		defence.text = data.defence + string.Empty;
		// Shows up to three decimals and drops trailing zeros, so 2.5 shows as "2.5" and 3.0 as
		// "3".
		max_soul.text = data.turned_life_time.ToString("0.###");
		crt.text = data.critical + string.Empty;
		crt_resistance.text = data.critical_break + string.Empty;
		crt_magnification.text = data.critical_multiple + string.Empty;
		crt_magnification_reduction.text = data.critical_break_multiple + string.Empty;
		fire.text = data.elment_fire + string.Empty;
		thunder.text = data.elment_thunder + string.Empty;
		poison.text = data.elment_poison + string.Empty;
		light.text = data.elment_light + string.Empty;
		ice.text = data.elment_ice + string.Empty;
		wind.text = data.elment_wind + string.Empty;
		// Resets the scroll position each time new data is shown.
		scrollBar.value = 0f;
	}

	private void OnCloseGoClick(GameObject go)
	{
		OnClick();
	}

	private void OnClick()
	{
		base.gameObject.SetActive(false);
	}

	private void OnBtnClick()
	{
		UIButton button = UIButton.current;
		if (button == addBtn)
		{
			// Built before the checks so the dialog callback below can capture it.
			List<int> friendIds = new List<int>();
			friendIds.Add(data.heroId);
			// While the friends module is closed, the click does nothing.
			if (!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.FriendsLists))
			{
				return;
			}
			// Checks run in order: already a friend, list full, then blocked; each shows a tip or
			// dialog instead of sending.
			if (HKSingletonMonoBehaviour<HKFriendsListDataManager>.GetInstance().Exist_Friend(data.heroId))
			{
				HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("该玩家已存在于您的好友列表中，无需重复添加。");
			}
			else if (HKSingletonMonoBehaviour<HKFriendsListDataManager>.GetInstance().friendsDict.Count >= HKGameParam.social_friend_limit)
			{
				HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("您的好友数量已达上限，无法继续添加");
			}
			else if (HKSingletonMonoBehaviour<HKFriendsListDataManager>.GetInstance().Exist_Forbidden(data.heroId))
			{
				// On confirm, the block is removed before the friend request is sent; this branch
				// leaves the window open.
				HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openCommonDialogWindow(delegate(bool result, object obj)
				{
					if (result)
					{
						HKRequestManager.getInstance().ReqDeleteForbiddenById(data.heroId);
						HKRequestManager.getInstance().ReqMakingFriendByID(friendIds);
					}
				}, "该玩家已存在于您的屏蔽列表中，是否取消屏蔽并发送好友申请？", null, "取   消", "确   认", NGUIText.Alignment.Center);
			}
			else
			{
				HKRequestManager.getInstance().ReqMakingFriendByID(friendIds);
				// The window closes only after a direct request.
				CloseWinByBtnClick();
			}
			return;
		}
		if (button == talkBtn)
		{
			if (!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.FriendsLists))
			{
				return;
			}
			// Chat is refused for blocked players.
			if (HKSingletonMonoBehaviour<HKFriendsListDataManager>.GetInstance().Exist_Forbidden(data.heroId))
			{
				HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("该玩家已存在于您的屏蔽列表中，无法私聊。");
				return;
			}
			// The window closes first, then event 1094 is broadcast with the player's id.
			CloseWinByBtnClick();
			HKEventSystem.getInstance().broadcastEvent(1094, data.heroId);
		}
	}

	private void CloseWinByBtnClick()
	{
		// Closes through the UI manager by window type, whereas OnClick only deactivates this
		// GameObject.
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.OtherHeroDetailInfo);
	}
}
