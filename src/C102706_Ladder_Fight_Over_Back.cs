/*
 * Reads the ladder battle result and its rewards, closes the ladder scene UI and fills a grade
 * window with the outcome.
 */
using HKNetCore;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


public class C102706_Ladder_Fight_Over_Back
{
	
	public static void parseData()
	{
		// All six values are read before any UI work, so the message is consumed even when the
		// grade window cannot be opened.
		int	result = HKNetWorkMessageBack.ReadByte();
		int rank = HKNetWorkMessageBack.ReadInt();
		int rankChange = HKNetWorkMessageBack.ReadInt();
		int extraDiamond = HKNetWorkMessageBack.ReadInt();
		int honor = HKNetWorkMessageBack.ReadInt();
		int integral = HKNetWorkMessageBack.ReadInt();
		
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.LadderSceneUIWindow,true);
		GameObject windowObj = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.GradeWindow);
		if(windowObj != null)
		{
			HKUIGradeWindow gradeWindow = windowObj.GetComponent<HKUIGradeWindow>();
			if(gradeWindow != null)
			{
				GradeInfo info = new GradeInfo();
				info.showGradeType = HKUIDefine.WindowType.LadderWindow;
				// Result 1 is a draw that lists both names and levels, and 2 is a win that also
				// updates the stored rank. Any other value is shown as a loss, with result forced
				// to 3.
				if(result == 1)
				{
					info.winText = "平局";
					info.pvpList.Add(HKLadderDataManager.GetInstance().myData.m_name_i18n);
					info.pvpList.Add(HKLadderDataManager.GetInstance().myData.level + string.Empty);
					info.pvpList.Add(HKLadderDataManager.GetInstance().rivalData.m_name_i18n);
					info.pvpList.Add(HKLadderDataManager.GetInstance().rivalData.level + string.Empty);
				}
				else if(result == 2)
				{
					info.winText = "胜利";
					info.showMaxParticle = true;
					info.extraDiamond = extraDiamond;
					info.ladderRank = rank;
					info.ladderRankChangeValue = rankChange;
					HKLadderDataManager.GetInstance().myRank = rank;
				}
				else
				{
					result = 3;
					info.winText = "失败";
					info.showMaxParticle = true;

				}
				// Honor and integral are added for every outcome, including a draw.
				info.attrList.Add(HKTreaSureDefine.TreaSureType.Honor,honor);
				info.attrList.Add(HKTreaSureDefine.TreaSureType.Integral,integral);
				info.CombatResults = result;
				gradeWindow.ShowGrade(info);
			}
		}
	}
}
