/*
 * Reads two battle log lists, the top three battles and then the player's own battles, and stores
 * them on the ladder data manager. The battle log panel is refreshed only when both it and the
 * ladder window are active.
 */
using System.Collections.Generic;
using System;
using HKNetCore;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


public class C102707_Ladder_Battle_Log_Back
{
	public static void parseData()
	{
		int top3Battle = HKNetWorkMessageBack.ReadByte();
		List<HKLadderBattleLogVo> lsTop3 = new List<HKLadderBattleLogVo>();
		for(int i = 0; i < top3Battle; i++)
		{
			HKLadderBattleLogVo data = new HKLadderBattleLogVo();
			// Top-three entries carry no rank in the message, so rank is fixed to 1 and isTop3 is
			// set.
			data.rank = 1;
			data.player1 = HKNetWorkMessageBack.ReadString();
			data.player2 = HKNetWorkMessageBack.ReadString();
			long timestamp = HKNetWorkMessageBack.ReadLong();
			System.DateTime time = new DateTime(1970, 1, 1, 0, 0, 0);
			long beginTicks = time.Ticks;
			// The timestamp is milliseconds since the Unix epoch, and multiplying by 10000 gives
			// ticks: 1500 becomes 15,000,000 ticks, or 1.5 seconds. AddHours(8) then shifts the
			// result eight hours ahead, to UTC+8.
			long newTime = beginTicks + timestamp * 10000;
			DateTime date = new DateTime(newTime).AddHours(8);
			data.isTop3 = true;
			data.Date = date;
			lsTop3.Add(data);
		}
		HKLadderDataManager.GetInstance().top3Data = lsTop3;
		
		
		int myBattle = HKNetWorkMessageBack.ReadByte();
		List<HKLadderBattleLogVo> lsMyBattle = new List<HKLadderBattleLogVo>();
		for(int i = 0; i < myBattle; i++)
		{
			HKLadderBattleLogVo data = new HKLadderBattleLogVo();
			// Own-battle fields arrive as a result byte, the player1 string, a rank int and then
			// the timestamp.
			data.result = HKNetWorkMessageBack.ReadByte();
			data.player1 = HKNetWorkMessageBack.ReadString();
			data.rank = HKNetWorkMessageBack.ReadInt();
			long timestamp = HKNetWorkMessageBack.ReadLong();
			System.DateTime time = new DateTime(1970, 1, 1, 0, 0, 0);
			long beginTicks = time.Ticks;
			long newTime = beginTicks + timestamp * 10000;
			DateTime date = new DateTime(newTime).AddHours(8);
			data.Date = date;
			lsMyBattle.Add(data);
		}
		HKLadderDataManager.GetInstance().myLog = lsMyBattle;
		
		GameObject ladderWindow = HKUIManager.GetInstance().GetWindow(HKUIDefine.WindowType.LadderWindow);
		if(ladderWindow != null && ladderWindow.activeInHierarchy)
		{
			HKLadderWindow ladderWindowScript = ladderWindow.GetComponent<HKLadderWindow>();
			if(ladderWindowScript.battleLog.gameObject.activeInHierarchy)
			{
				ladderWindowScript.battleLog.RefreshData();
			}
		}
		
	}
}
