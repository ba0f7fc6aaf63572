/*
 * Renders one chat message as a bubble, or as a centred system line, and reports clicks on the
 * head icon or channel name to its owner. SetData fills the labels from an HKChatVo, picks a side
 * by comparing sender_id with the hero's id, and then calls Realign. Realign mirrors the whole
 * bubble for own messages, counter-rotates the labels so text stays readable, sizes the background
 * to the text, and fits a click collider over the content. Clicking a link in the content parses a
 * "type|param|id" string to show a shared item or join a team.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HKChatBubbleItem : MonoBehaviour
{
	public delegate void OnHeadIconClickDelegate(HKChatBubbleItem _item);
	public GameObject chatGo;
	public ChatBubbleStyle alignStyle = ChatBubbleStyle.Left;
	public UISprite headIcon;
	public UILabel levelLabel;
	public UILabel channelNameLabel;
	public UILabel playerNameLabel;
	public UILabel contentLabel;
	public UISprite background;
	//系统消息
	public GameObject msgGo;
	public UILabel msgLabel;
	public UISprite msgBg;

	/// <summary>
	/// Height of this entry after Realign: the system background height for centred lines,
	/// otherwise the chat background height.
	/// </summary>
	public float itemHeight;
	public OnHeadIconClickDelegate onHeadIconClick;
	public HKChatVo voData;

	private static HKOtherHeroItemTip.OnItemTipCloseDelegate bip;

	private void Awake()
	{
		// Head icon and channel name both raise onHeadIconClick; clicks on the content go to link
		// handling.
		UIEventListener.Get(headIcon.gameObject).onClick = OnHeadClick;
		UIEventListener.Get(channelNameLabel.gameObject).onClick = OnHeadClick;
		UIEventListener.Get(contentLabel.gameObject).onClick = OnUrlClick;
	}

	private void OnHeadClick(GameObject go)
	{
		if (onHeadIconClick != null)
		{
			onHeadIconClick(this);
		}
	}

	public void SetData(HKChatVo _vo)
	{
		// Stops any coroutine left from the item's previous use, since items are reused.
		StopAllCoroutines();
		voData = _vo;
		
		// System tips hide the chat layout and always align to the centre.
		if (voData.isSystemTip)
		{
			chatGo.SetActive(false);
			msgGo.SetActive(true);
			msgLabel.text = "[c7e8ef]" + voData.content + "[-]";
			alignStyle = ChatBubbleStyle.Center;
		}
		else
		{
			chatGo.SetActive(true);
			msgGo.SetActive(false);
			string iconStr = HKIconDefine.getHeadIconByOcc((int)voData.sender_job);
			HKIconManager.SetImage(headIcon, HKAtlasDefine.COMMON_ICON, iconStr);

			// Lets the content label grow to its text so Realign can measure it before any width
			// cap.
			contentLabel.overflowMethod = UILabel.Overflow.ResizeFreely;
			// Own messages get a different text colour than others' messages.
			if (voData.sender_id == HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.id)
			{
				contentLabel.text = "[7eadb8]" + voData.content + "[-]";
			}
			else
			{
				contentLabel.text = "[c7e8ef]" + voData.content + "[-]";
			}
			// The VIP tag appears only for vipLevel above 0; it goes after the name on own bubbles
			// and before it on others'.
			string vipStr = voData.vipLevel > 0 ? HKUIFontColor.GetVipColor(voData.vipLevel) + "[VIP" + voData.vipLevel + "][-]" : string.Empty;

			if (voData.sender_id == HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.id)
			{
				alignStyle = ChatBubbleStyle.Right;

				playerNameLabel.text = "[C7E8EF]" + voData.sender_name + vipStr + "[-]";
			}
			else
			{
				alignStyle = ChatBubbleStyle.Left;

				playerNameLabel.text = "[C7E8EF]" + vipStr + voData.sender_name + "[-]";
			}

			levelLabel.text = voData.sender_level + string.Empty;

			channelNameLabel.text = "[2fdcd6]【" + HKSocialDefine.GetChannelName(voData.channel) + "】[-]";
		}

		Realign();
	}

	public void Realign()
	{

		// Centred lines only take their height; none of the size or collider work below runs for
		// them.
		if (alignStyle == ChatBubbleStyle.Center)
		{
			itemHeight = msgBg.height;
		}
		else
		{
			//修改气泡样式只需修改此两处
			List<string> tmpList = new List<string>();
			// Background sprite lookup searches both atlas lists.
			tmpList.AddRange(HKAtlasDefine.CITY_ICON);
			tmpList.AddRange(HKAtlasDefine.COMMON_ICON);
			switch (alignStyle)
			{
				case ChatBubbleStyle.Right:
					// Rotating 180 degrees about Y mirrors the bubble to the right side; each
					// label is turned back by the same amount so its text is not mirrored.
					transform.localRotation = Quaternion.Euler(new Vector3(0f, -180, 0f));
					contentLabel.pivot = UIWidget.Pivot.TopRight;
					contentLabel.transform.localRotation = Quaternion.Euler(new Vector3(0f, -180, 0f));
					contentLabel.alignment = NGUIText.Alignment.Left;
					levelLabel.transform.localRotation = Quaternion.Euler(new Vector3(0f, -180, 0f));
					channelNameLabel.transform.localRotation = Quaternion.Euler(new Vector3(0f, -180, 0f));
					playerNameLabel.transform.localRotation = Quaternion.Euler(new Vector3(0f, -180, 0f));
					playerNameLabel.pivot = UIWidget.Pivot.Right;
					playerNameLabel.alignment = NGUIText.Alignment.Right;

					HKIconManager.SetImage(background, tmpList.ToArray(), "UI_Chat_BG");
					break;
				case ChatBubbleStyle.Left:
					transform.localRotation = Quaternion.Euler(Vector3.zero);
					contentLabel.pivot = UIWidget.Pivot.TopLeft;
					contentLabel.transform.localRotation = Quaternion.Euler(Vector3.zero);
					contentLabel.alignment = NGUIText.Alignment.Left;
					levelLabel.transform.localRotation = Quaternion.Euler(Vector3.zero);
					channelNameLabel.transform.localRotation = Quaternion.Euler(Vector3.zero);
					playerNameLabel.transform.localRotation = Quaternion.Euler(Vector3.zero);
					playerNameLabel.pivot = UIWidget.Pivot.Left;
					playerNameLabel.alignment = NGUIText.Alignment.Left;
					HKIconManager.SetImage(background, tmpList.ToArray(), "UI_Common_BG_SecondaryTint70%");
					break;
				case ChatBubbleStyle.Center:
					transform.localRotation = Quaternion.Euler(Vector3.zero);
					break;
			}
			// Content and name offsets are the same on both sides because the mirroring happens in
			// the parent rotation.
			contentLabel.transform.localPosition = new Vector3(10, -10, 0);
			playerNameLabel.transform.localPosition = new Vector3(102, playerNameLabel.transform.localPosition.y, playerNameLabel.transform.localPosition.z);

			//背景宽度最大为580
			float tempWidth = 0f;
			// Text wider than 580 wraps: the label switches to growing in height and its width is
			// fixed at 580, e.g. 700 becomes 580 and the background 600.
			if (contentLabel.width >= 580)
			{
				contentLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
				contentLabel.width = 580;
				tempWidth = contentLabel.width;
			}
			else
			{
				// Narrower text uses its printed width, e.g. 200 gives a 220-wide background.
				tempWidth = contentLabel.printedSize.x;
			}
			float tempHeight = contentLabel.printedSize.y;
			// 20 units of padding on each axis around the text.
			background.width = (int)tempWidth + 20;
			background.height = (int)tempHeight + 20;
			itemHeight = background.height;

			BoxCollider2D box = contentLabel.gameObject.GetComponent<BoxCollider2D>();
			if (box == null)
			{
				box = contentLabel.gameObject.AddComponent<BoxCollider2D>();
			}
			box.size = new Vector2(tempWidth, tempHeight);
			// The collider covers the printed text; its centre x is negated on right bubbles
			// because the content label pivots from its top right there.
			box.center = new Vector2(tempWidth * 0.5f * (alignStyle == ChatBubbleStyle.Right ? -1 : 1), tempHeight * -0.5f);
		}
	}

	//气泡调整
	private IEnumerator ReSize()
	{
		yield return 0;
	}

	/// <summary>
	/// 链接点击回调
	/// </summary>
	private void OnUrlClick(GameObject go)
	{
		// Reads the link under the last touch point; clicks off a link do nothing.
		string url = contentLabel.GetUrlAtPosition(UICamera.lastWorldPosition);
		if (string.IsNullOrEmpty(url))
		{
			return;
		}
		HKDebug.Log("URL:" + url);
		string[] urlParam = url.Split('|');
		if (urlParam.Length != 3)
		{
			HKDebug.LogOrange("连接格式错误");
		}

		// The first field must parse as an integer that names the ChatType.
		HKSocialDefine.ChatType type = (HKSocialDefine.ChatType)int.Parse(urlParam[0]);
		switch (type)
		{
			case HKSocialDefine.ChatType.NormalChat:
				break;
			case HKSocialDefine.ChatType.ItemData:
				// Item links open only when the message carries item data and the chat window is
				// open, which hosts the tooltip.
				if (voData.itemData == null)
				{
					return;
				}
				HKChatWindow wnd = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKChatWindow>(HKUIDefine.WindowType.ChatWindow);
				if (wnd != null)
				{
					HKOtherHeroItemTip item = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<HKOtherHeroItemTip>(HKUIDefine.WindowType.OtheroHeroEquipItemTipWindow);
					if (item != null)
					{
						// Closing the tooltip closes its window through the UI manager.
						item.OnItemTipClose = delegate
						{
							HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.OtheroHeroEquipItemTipWindow, true);
						};
						item.transform.parent = wnd.itemTipContainer;
						item.transform.localScale = Vector3.one;
						item.transform.localPosition = new Vector3(960, 0, 0);
						item.ShowFullScreenMask(true);
						item.SetData(null,voData.itemData);
					}
				}
				break;
			case HKSocialDefine.ChatType.TeamInvite:
				//判断是否有队伍
				if(HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().IsHaveTeam())
				{
					// Players already in a team only get a tip, which differs by whether the
					// link's team id in field 2 matches their own team.
					if(HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().myTeamID == urlParam[2])
						
						HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("您已在队伍中", false);
					else
						
						HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("您已在其他队伍中", false);
					return;
				}
				else
				{
					// Field 1 selects the team kind: 1 needs WorldBoss entries left, 2 needs
					// VerityOpenTeam to pass, and any other value is logged and ignored.
					int type_fuck = int.Parse(urlParam[1]);
					// Passed to TeamJoin; it stays 2 unless the team list is open together with
					// the window for the matching kind, which sets it to 1.
					int inGame_Building_Type = 2;
					if(type_fuck == 1)
					{
						if(HKSingletonMonoBehaviour<HKWorldBossManager>.GetInstance().Data.EnterTimes == 0)
						{
							HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("今日进入泰坦远征的次数用尽了.", false);
							return;
						}
					}
					else if(type_fuck == 2)
					{
						if(!HKSingletonMonoBehaviour<HKGuildTeamManager>.GetInstance().VerityOpenTeam(true)) 
						{
							return;
						}
					}
					else
					{
						HKDebug.Error("组队类型错误"+type_fuck, "HKDEBUG");
						return;
					}
					//判断是否在活动场景
					if(HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.TeamListWindow))
					{
						if(type_fuck == 1 && HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.WorldBossWindow)) {
							inGame_Building_Type=1;
						}else if(type_fuck == 2 && HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.GuildTeamWindow)) {
							inGame_Building_Type=1;
						}
					}
                    // Sends the join with the kind, the team id and the location value worked out
                    // above.
                    HKRequestManager.getInstance().TeamJoin(int.Parse(urlParam[1]), urlParam[2], inGame_Building_Type);
				}
				break;
		}
	}
}
