/*
 * Runs the chat panel: it shows one contact's messages as pooled bubbles, sends typed text, quick
 * phrases, expressions or an attached item, and manages a recall list of sent lines. Refresh
 * rebuilds the bubble list from an HKContactsData and stores it in voData; SendMsg later reads
 * that contact's channel and id. Every send path ends in SendMsg, which updates the shared
 * lastTalkList, runs per-channel checks and then calls HKRequestManager. Repositioning the table
 * triggers OnRepositionFinished, which moves the slider and sets each bubble's horizontal side.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKChatAreaUI : MonoBehaviour
{

	/// <summary>
	/// Pool of bubble items indexed like the chat list; Refresh reuses entry i for message i and
	/// hides any entries past the end.
	/// </summary>
	public List<HKChatBubbleItem> cacheItemList = new List<HKChatBubbleItem>();
	public GameObject bubbleItemPrefab;
	public UITable item_table;
	public UISlider slider;

	public UIInput msgInput;

	public UILabel itemDataLlabel;
	public UIButton sendBtn;
	public UIButton richBtn;
	public UIButton lastLogBtn;
	public UIButton recordBtn;
	public UIButton smileBtn;
	public UIButton quickBtn;
	public GameObject inputControl;
	public GameObject richControl;
	public GameObject richMask;

	public List<HKQuickTalkItem> quictTalkItemList;

	public GameObject quickTalkGo;

	public GameObject smileGo;
	public UIGrid smile_grid;
	public GameObject smileItemPrefab;
	public List<HKChatSmileItem> smileItemList;
	public ParticleSystem smileArrowPar;
	public UISlider smileSlider;

	public Transform lockTargetContainer;
	/// <summary>
	/// Contact currently on screen; it is set only by Refresh, so SendMsg and OnHeadIconClick need
	/// Refresh to have run first.
	/// </summary>
	private HKContactsData voData;

	/// <summary>
	/// Item attached by ParseAndFillInInputText; when it is non-null, SendMsg sends the item
	/// instead of the text.
	/// </summary>
	private HKItemDataL targetItemData;

	//历史记录
	public int lastLogInd = 0;

	/// <summary>
	/// Keeps InstallSmileItem to one pass, so changes to the expression list after the first
	/// install are not shown.
	/// </summary>
	private bool smileInstalled = false;

	private void Awake()
	{
		// The table calls this after each Reposition, so horizontal alignment is applied after the
		// table has set each bubble's y.
		item_table.onReposition = OnRepositionFinished;

		EventDelegate.Add(sendBtn.onClick, OnBtnClick);
		EventDelegate.Add(richBtn.onClick, OnBtnClick);
		EventDelegate.Add(lastLogBtn.onClick, OnBtnClick);
		EventDelegate.Add(recordBtn.onClick, OnBtnClick);
		EventDelegate.Add(quickBtn.onClick, OnBtnClick);
		EventDelegate.Add(smileBtn.onClick, OnBtnClick);

		// Both callbacks are hooked to handlers that fill the input with the phrase and send it at
		// once.
		for (int i = 0; i < quictTalkItemList.Count; i++)
		{
			quictTalkItemList[i].onItemClick = OnQuickItemClick;
			quictTalkItemList[i].onItemEdit = OnQuickItemEdit;
		}

		// Starts with the rich panel closed and the input bar at its lower position.
		ShowOrHideRichControl(false);
		UIEventListener.Get(richMask).onClick = OnRickMaskClick;

		UIEventListener.Get(itemDataLlabel.transform.parent.gameObject).onClick += OnItemDataLabelClick;

		EventDelegate.Add(smileSlider.onChange, OnSmileSliderChange);
	}

	private void OnSmileSliderChange()
	{
		// The arrow particle shows while the expression slider is short of its end value 1 and
		// hides once it reaches it.
		smileArrowPar.gameObject.SetActive(UIProgressBar.current.value != 1);
	}


	private void OnRickMaskClick(GameObject go)
	{
		ShowOrHideRichControl(false);
	}

	/// <summary>
	/// 解除输入物品
	/// </summary>
	private void OnItemDataLabelClick(GameObject go)
	{
		itemDataLlabel.transform.parent.gameObject.SetActive(false);
		msgInput.gameObject.SetActive(true);
		msgInput.value = string.Empty;
		targetItemData = null;
		// SendMsg passes null here, so input focus is taken only on a real click of the item
		// label.
		if (go != null)
		{
			msgInput.isSelected = true;
		}
	}

	#region 快捷聊天回调
	private void OnQuickItemClick(HKQuickTalkItem _item)
	{
		msgInput.value = _item.msgLabel.text;
		ShowOrHideRichControl(false);
		SendMsg();
	}
	private void OnQuickItemEdit(HKQuickTalkItem _item)
	{
		msgInput.value = _item.msgLabel.text;
		ShowOrHideRichControl(false);
		SendMsg();
	}
	#endregion

	/// <summary>
	/// 发送消息或者物品
	/// </summary>
	private void SendMsg()
	{
		// Nothing is sent when the text is empty and no item is attached.
		if (msgInput.value.Equals(string.Empty) && targetItemData == null)
		{
			return;
		}
		// Recall list shared through HKChatDataManager: the sent text is moved to the front
		// without duplicates, e.g. ["hi","ok"] becomes ["ok","hi"] after sending "ok".
		List<string> tempList = HKSingletonMonoBehaviour<HKChatDataManager>.GetInstance().lastTalkList;
		if (tempList.Contains(msgInput.value))
		{
			tempList.Remove(msgInput.value);
		}
		tempList.Insert(0, msgInput.value);
		// Recall restarts at the newest entry after every send.
		lastLogInd = 0;
		string message = msgInput.value;
		msgInput.value = string.Empty;
		HKAudioCommon.playOk();

		//发送消息正式流程
		switch (voData.channel)
		{
			case HKSocialDefine.ChatChannel.None:
				break;
			case HKSocialDefine.ChatChannel.SysNotice:
				break;
			case HKSocialDefine.ChatChannel.SysEmail:
				break;
			case HKSocialDefine.ChatChannel.WorldChat:
				// This history update and the clearing of the input happen before this check, so a
				// blocked world message still lands in history. A hero below
				// world_chat_level_limit gets a local system tip instead of a send.
				if ((int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.level < HKGameParam.world_chat_level_limit)
				{
					HKChatVo _vo = new HKChatVo();
					_vo.channel = HKSocialDefine.ChatChannel.WorldChat;
					_vo.isSystemTip = true;
					_vo.content = string.Format("等级不足{0}级无法在世界频道发送消息", HKGameParam.world_chat_level_limit);
					HKSingletonMonoBehaviour<HKChatDataManager>.GetInstance().AppendChat(_vo);
					Refresh(voData);
					return;
				}
				break;
			case HKSocialDefine.ChatChannel.GuildChat:
				// A guildId of 0 means no guild; a popup tip is shown and nothing is sent.
				if (HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().guildId == 0)
				{
					HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("您还没有拥有公会", false);
					return;
				}
				break;

			case HKSocialDefine.ChatChannel.Private:
				// If this contact is on the forbidden list, a local system tip is added to the
				// conversation and the send is dropped.
				if (HKSingletonMonoBehaviour<HKFriendsListDataManager>.GetInstance().Exist_Forbidden(voData.player_id))
				{
					HKChatVo _vo = new HKChatVo();
					_vo.channel = HKSocialDefine.ChatChannel.Private;
					_vo.sender_id = voData.player_id;
					_vo.receive_id = voData.player_id;
					_vo.isSystemTip = true;
					_vo.content = string.Format("你已经将对方屏蔽消息无法送达");
					HKSingletonMonoBehaviour<HKChatDataManager>.GetInstance().AppendChat(_vo);
					Refresh(voData);
					return;
				}
				break;
			case HKSocialDefine.ChatChannel.TeamChat:
				break;
			case HKSocialDefine.ChatChannel.TeamInvite:
				break;

			default:
				break;
		}
		// An item goes out as ChatType.ItemData carrying its postion; otherwise the saved text
		// goes out as NormalChat.
		if (targetItemData!=null)
		{
			HKRequestManager.getInstance().SendChatMessage(voData.channel, voData.player_id, HKSocialDefine.ChatType.ItemData, targetItemData.postion);
		}
		else
		{
			HKRequestManager.getInstance().SendChatMessage(voData.channel, voData.player_id, HKSocialDefine.ChatType.NormalChat, message);
		}
		// Resets the item label and shows the empty input again, without taking focus.
		OnItemDataLabelClick(null);
		targetItemData = null;
	}

	/// <summary>
	/// 解析并填写输入框文本
	/// </summary>
	public void ParseAndFillInInputText(HKItemDataL _itemData)
	{
		if (_itemData == null)
		{
			return;
		}
		targetItemData = _itemData;
		string tmpStr = string.Empty;

		if (targetItemData.SuitModel != null)
		{
			tmpStr = targetItemData.SuitModel.suit_name_i18n;
		}
		// Name is suit name, item name and " +N" when strengthenGrade is above 0, all coloured by
		// grade, e.g. grade 3 gives "...name +3".
		tmpStr = HKItemDefine.ColoringWidthGradeFontColor_str(tmpStr + targetItemData.itemModel.name_i18n + (targetItemData.strengthenGrade > 0 ? " +" + targetItemData.strengthenGrade : string.Empty), targetItemData.grade);

		itemDataLlabel.text = tmpStr;
		// The item label takes the input's place until it is clicked or the message is sent.
		itemDataLlabel.transform.parent.gameObject.SetActive(true);
		msgInput.gameObject.SetActive(false);
	}

	private void OnBtnClick()
	{
		// One handler serves all six buttons, so it finds the sender through UIButton.current.
		UIButton temp = UIButton.current;
		if (temp == sendBtn)
		{
			SendMsg();
			ShowOrHideRichControl(false);
		}
		else if (temp == smileBtn)
		{
			quickBtn.GetComponent<HKUIButton>().IsShowTips = false;
			smileBtn.GetComponent<HKUIButton>().IsShowTips = true;

			// Builds the expression grid the first time; the slider then goes back to 0 so the
			// list starts at its top.
			InstallSmileItem();
			smileGo.SetActive(true);
			quickTalkGo.SetActive(false);
			smileSlider.value = 0;
		}
		else if (temp == richBtn)
		{
			ShowOrHideRichControl(!richControl.activeSelf);
		}
		else if (temp == quickBtn)
		{
			quickBtn.GetComponent<HKUIButton>().IsShowTips = true;
			smileBtn.GetComponent<HKUIButton>().IsShowTips = false;
			smileGo.SetActive(false);
			quickTalkGo.SetActive(true);
			smileArrowPar.gameObject.SetActive(false);
		}
		else if (temp == lastLogBtn)
		{
			// Each click shows the next older recall entry and wraps to the newest after the last,
			// e.g. with 3 entries the clicks show 0, 1, 2, 0.
			List<string> tempList = HKSingletonMonoBehaviour<HKChatDataManager>.GetInstance().lastTalkList;
			if (tempList.Count == 0)
			{
				lastLogInd = 0;
				return;
			}
			if (lastLogInd >= tempList.Count)
			{
				lastLogInd = 0;
			}

			msgInput.value = tempList[lastLogInd];
			lastLogInd++;
		}
	}

	private void ShowOrHideRichControl(bool _show)
	{
		// Only calls SetActive when the state differs.
		if (richControl.gameObject.activeSelf != _show)
		{
			richControl.SetActive(_show);
		}
		//调整输入文本框
		if (_show)
		{
			// Raises the input bar above the open panel and opens the quick-phrase tab by faking a
			// quickBtn click through UIButton.current, then clears it.
			inputControl.transform.localPosition = new Vector3(0, -78, 0);
			UIButton.current = quickBtn;
			OnBtnClick();//自动选择默认的面板
			UIButton.current = null;
		}
		else
		{
			// The expression arrow is hidden along with the panel so it does not linger.
			smileArrowPar.gameObject.SetActive(false);
			inputControl.transform.localPosition = new Vector3(0, -352, 0);
		}
	}

	private void InstallSmileItem()
	{
		if (smileInstalled)
		{
			return;
		}
		List<ChatExpressionModel> tmpSmileList = HKSingletonMonoBehaviour<HKChatExpressionManager>.GetInstance().GetChatExpressionList();

		for (int j = 0; j < tmpSmileList.Count; j++)
		{
			HKChatSmileItem itemJ;
			// Existing items are reused first; new ones are created from the prefab under the grid
			// with unit scale and zero position.
			if (j < smileItemList.Count)
			{
				itemJ = smileItemList[j];
			}
			else
			{
				GameObject tmpItem = Instantiate(smileItemPrefab);
				tmpItem.transform.parent = smile_grid.transform;
				tmpItem.transform.localScale = Vector3.one;
				tmpItem.transform.localPosition = Vector3.zero;

				itemJ = tmpItem.GetComponent<HKChatSmileItem>();
				smileItemList.Add(itemJ);

			}
			itemJ.SetData(tmpSmileList[j]);
			itemJ.onItemClick = OnSmileItemClick;
		}
		smileInstalled = true;
	}

	private void OnSmileItemClick(HKChatSmileItem _item)
	{
		msgInput.value = _item.smileLabel.text;
		ShowOrHideRichControl(false);
		SendMsg();
	}

	/// <summary>
	///刷新聊天框
	/// </summary>
	public void Refresh(HKContactsData vo)
	{
		// Stores the contact for later sends, then fills or creates one bubble per message in list
		// order.
		voData = vo;
		List<HKChatVo> chatList = vo.ChatList;
		HKChatBubbleItem I;

		for (int i = 0, imax = chatList.Count; i < imax; i++)
		{
			if (i < cacheItemList.Count)
			{
				I = cacheItemList[i];
			}
			else
			{
				GameObject go = Instantiate(bubbleItemPrefab);
				go.transform.parent = item_table.transform;
				go.transform.localPosition = Vector3.zero;
				go.transform.localScale = Vector3.one;
				I = go.GetComponent<HKChatBubbleItem>();
				cacheItemList.Add(I);
			}
			I.onHeadIconClick = OnHeadIconClick;
			// Each bubble is named after its index.
			I.name = i + string.Empty;
			if (!I.gameObject.activeSelf)
			{
				I.gameObject.SetActive(true);
			}
			I.SetData(chatList[i]);
		}
		// Bubbles beyond the current message count stay pooled but hidden.
		for (int i = chatList.Count; i < cacheItemList.Count; i++)
		{
			if (cacheItemList[i].gameObject.activeSelf)
			{
				cacheItemList[i].gameObject.SetActive(false);
			}
		}
		// Layout finishes in OnRepositionFinished through the onReposition callback set in Awake.
		item_table.Reposition();

	}

	private void OnRepositionFinished()
	{
		// Sets the scroll slider to its end value 1 before the bubbles are aligned.
		slider.value = 1;
		Realign();
	}

	private void Realign()
	{
		HKChatBubbleItem item;
		for (int i = 0; i < cacheItemList.Count; i++)
		{
			item = cacheItemList[i];
			if (item.gameObject.activeSelf)
			{
				//调整位置，最右，最左，居中
				switch (item.alignStyle)
				{
					case ChatBubbleStyle.Right:
						// Keeps the y and z that the table gave and only changes x: 400 for own
						// messages, -400 for others, 0 for system tips.
						item.transform.localPosition = new Vector3(400, item.transform.localPosition.y, item.transform.localPosition.z);
						break;
					case ChatBubbleStyle.Left:
						item.transform.localPosition = new Vector3(-400, item.transform.localPosition.y, item.transform.localPosition.z);
						break;
					case ChatBubbleStyle.Center:
						item.transform.localPosition = new Vector3(0, item.transform.localPosition.y, item.transform.localPosition.z);
						break;
					default:
						break;
				}
			}
		}
	}

	#region 左侧头像点击回调
	private void OnHeadIconClick(HKChatBubbleItem _item)
	{
		HKDebug.Log("OnHeadIconClick:" + _item.voData.sender_id + "_" + _item.voData.sender_name);
		// Clicks on the player's own bubbles open no menu.
		if (_item.voData.sender_id == HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.id)
		{
			return;
		}

		Camera tmpCmr = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetCameraByLayer("UI");
		Vector3 targetVector = tmpCmr.camera.ScreenToWorldPoint(Input.mousePosition);
		HKLockTargetMenuWindow wnd = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<HKLockTargetMenuWindow>(HKUIDefine.WindowType.LockTargetMenuWindow);
		if (wnd != null)
		{
			// LookTarget and Forbidden are always offered; friend, message, guild-invite and
			// delete-contact entries depend on friendship, channel, guild rights and an existing
			// private chat.
			List<LockTargetMenuAction> tempAction = new List<LockTargetMenuAction> ();
			tempAction.Add (LockTargetMenuAction.LookTarget);
			if (!HKSingletonMonoBehaviour<HKFriendsListDataManager>.GetInstance().Exist_Friend (voData.player_id))
			{
				tempAction.Add (LockTargetMenuAction.MakingFriend);
			}
			if(voData.channel!=HKSocialDefine.ChatChannel.Private)
			{
				tempAction.Add (LockTargetMenuAction.SendMsg);
			}
			if(HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().IsManagerForRecruit(false))
			{
				tempAction.Add (LockTargetMenuAction.GuildInvite);
			}
			tempAction.Add (LockTargetMenuAction.Forbidden);
			if(HKSingletonMonoBehaviour<HKChatDataManager>.GetInstance().privateChatData.ContainsKey(_item.voData.sender_id))
			{
				tempAction.Add (LockTargetMenuAction.DeleteContact);
			}
			HKFriendVo fVo = new HKFriendVo ();
			fVo.player_id = _item.voData.sender_id;
			fVo.player_name = _item.voData.sender_name;
			fVo.player_level = _item.voData.sender_level;
			fVo.player_job = _item.voData.sender_job;
			// The menu is placed in lockTargetContainer reset to zero, and ChatWindow is passed in
			// the window list.
			lockTargetContainer.localPosition = Vector3.zero;
			List<HKUIDefine.WindowType> tempWndList = new List<HKUIDefine.WindowType>();
			tempWndList.Add(HKUIDefine.WindowType.ChatWindow);
			wnd.SetData(lockTargetContainer, fVo, tempAction, tempWndList);
		}
	}
	#endregion
}
