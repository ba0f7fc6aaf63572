/*
 * Decodes a message describing another player's hero and shows it in the detail window. Fields are
 * read from HKNetCore.HKNetWorkMessageBack in a fixed order, so each read must match the sender's
 * layout; two guild fields follow only when ShowType is 1. Before the detail window opens, each
 * active ladder, friends list, ranking list or chat window is registered with AddReopenWindow
 * under OtherHeroDetailInfo and then closed. The filled HKOtherHeroInfoData is then passed to the
 * HKOtherHeroDetailInfoWindow component of the opened window.
 */
using UnityEngine;
using System.Collections.Generic;

public class C101900_OtherHeroInfoData_Back
{
    public static void parseData()
    {
		HKDebug.Log("被查看的 其它玩家信息.", "g");
		HKOtherHeroInfoData OtherHeroInfoData = new HKOtherHeroInfoData();        
		OtherHeroInfoData.ShowType = HKNetCore.HKNetWorkMessageBack.ReadByte();       
		// The online flag is a byte, and only the value 1 counts as online, so 0 and 2 both give
		// false.
		OtherHeroInfoData.onLine = HKNetCore.HKNetWorkMessageBack.ReadByte()== 1;
		OtherHeroInfoData.heroId = HKNetCore.HKNetWorkMessageBack.ReadInt();
		OtherHeroInfoData.heroName = HKNetCore.HKNetWorkMessageBack.ReadString();
		OtherHeroInfoData.occupation = HKNetCore.HKNetWorkMessageBack.ReadSbyte();
        // state reuses the occupation value already read, cast to HKPlayerState, so no extra byte
        // is consumed here.
        OtherHeroInfoData.state = (HKSpriteDefine.HKPlayerState)OtherHeroInfoData.occupation;
		OtherHeroInfoData.power = HKNetCore.HKNetWorkMessageBack.ReadInt();
		OtherHeroInfoData.level = HKNetCore.HKNetWorkMessageBack.ReadShort();
        OtherHeroInfoData.hp_max = HKNetCore.HKNetWorkMessageBack.ReadInt();
        OtherHeroInfoData.attack = HKNetCore.HKNetWorkMessageBack.ReadInt();
        OtherHeroInfoData.defence = HKNetCore.HKNetWorkMessageBack.ReadInt();
		// This float sits between defence and critical in the stream; moving the read would shift
		// every later field.
		OtherHeroInfoData.turned_life_time = HKNetCore.HKNetWorkMessageBack.ReadFloat();
		OtherHeroInfoData.critical = HKNetCore.HKNetWorkMessageBack.ReadInt();
		OtherHeroInfoData.critical_break = HKNetCore.HKNetWorkMessageBack.ReadInt();
		OtherHeroInfoData.critical_multiple = HKNetCore.HKNetWorkMessageBack.ReadInt();
		OtherHeroInfoData.critical_break_multiple = HKNetCore.HKNetWorkMessageBack.ReadInt();
	    OtherHeroInfoData.elment_fire = HKNetCore.HKNetWorkMessageBack.ReadInt();
	    OtherHeroInfoData.elment_thunder = HKNetCore.HKNetWorkMessageBack.ReadInt();
	    OtherHeroInfoData.elment_poison = HKNetCore.HKNetWorkMessageBack.ReadInt();
	    OtherHeroInfoData.elment_light = HKNetCore.HKNetWorkMessageBack.ReadInt();
	    OtherHeroInfoData.elment_ice = HKNetCore.HKNetWorkMessageBack.ReadInt();
	    OtherHeroInfoData.elment_wind = HKNetCore.HKNetWorkMessageBack.ReadInt();
	    // The six strings that follow are stored as read and are not parsed here.
	    OtherHeroInfoData.avatar_str = HKNetCore.HKNetWorkMessageBack.ReadString();
		OtherHeroInfoData.stone_str = HKNetCore.HKNetWorkMessageBack.ReadString();
		OtherHeroInfoData.strengthLv_str = HKNetCore.HKNetWorkMessageBack.ReadString();
		OtherHeroInfoData.equipMagic_str = HKNetCore.HKNetWorkMessageBack.ReadString();
		OtherHeroInfoData.equipBase_str = HKNetCore.HKNetWorkMessageBack.ReadString();
		OtherHeroInfoData.equipRune_str = HKNetCore.HKNetWorkMessageBack.ReadString();
        // Only ShowType 1 carries the two trailing guild ints; for any other value the message
        // ends after equipRune_str and these fields keep their defaults.
        if (OtherHeroInfoData.ShowType == 1)
        {
            OtherHeroInfoData.guildOnLineTime = HKNetCore.HKNetWorkMessageBack.ReadInt();
            OtherHeroInfoData.guildMoney = HKNetCore.HKNetWorkMessageBack.ReadInt();
        }
        
		GameObject LadderWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.LadderWindow);
		// activeInHierarchy is checked so that a window that exists but is hidden is left alone.
		// For the ladder window only, IsRefresh is cleared before it is closed.
		if (LadderWindow != null && LadderWindow.activeInHierarchy) {
			HKLadderWindow.IsRefresh= false;
			List<HKUIDefine.WindowType> TypeList = new List<HKUIDefine.WindowType> ();
			TypeList.Add (HKUIDefine.WindowType.LadderWindow);
			// The one-element list ties the ladder window to OtherHeroDetailInfo in the UI manager
			// before the ladder window is closed with the true flag.
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance ().AddReopenWindow (HKUIDefine.WindowType.OtherHeroDetailInfo, TypeList);
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.LadderWindow,true);
		}

		GameObject FriendsLists = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.FriendsListsWindow);
		// This follows the same pattern as the ladder block, without the IsRefresh step.
		if (FriendsLists != null && FriendsLists.activeInHierarchy) {
			List<HKUIDefine.WindowType> TypeList = new List<HKUIDefine.WindowType> ();
			TypeList.Add (HKUIDefine.WindowType.FriendsListsWindow);
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance ().AddReopenWindow (HKUIDefine.WindowType.OtherHeroDetailInfo, TypeList);
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance ().CloseWindow (HKUIDefine.WindowType.FriendsListsWindow, true);
		}

		GameObject RankingList = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.RankingListWindow);
		if (RankingList != null && RankingList.activeInHierarchy) {
			List<HKUIDefine.WindowType> TypeList = new List<HKUIDefine.WindowType> ();
			TypeList.Add (HKUIDefine.WindowType.RankingListWindow);
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddReopenWindow(HKUIDefine.WindowType.OtherHeroDetailInfo, TypeList);
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.RankingListWindow,true);
		}

		GameObject chatWin = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.ChatWindow);
		if (chatWin != null && chatWin.activeInHierarchy) {
			List<HKUIDefine.WindowType> TypeList = new List<HKUIDefine.WindowType> ();
			TypeList.Add (HKUIDefine.WindowType.ChatWindow);
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddReopenWindow(HKUIDefine.WindowType.OtherHeroDetailInfo, TypeList);
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.ChatWindow,true);
		}
		  
        // The window opens only after the closes above. If OpenWindow returns null or the
        // component is missing, the parsed data is dropped without any error.
        GameObject detail = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.OtherHeroDetailInfo);
        if (null != detail)
        {
            HKOtherHeroDetailInfoWindow script = detail.GetComponent<HKOtherHeroDetailInfoWindow>();
		    if (null != script)
            {
                script.SetOtherHeroInfo(OtherHeroInfoData);
            }
        }
		
        
    }
}
