/*
 * Reads the arena status block: open flag, remaining time, join flag, the player's points and
 * rank, then a counted list of ranking entries. The status fields are copied into static
 * HKLeiTaiSaiData fields as bools and numbers.
 */
using UnityEngine;
using System.Collections.Generic;

public class C_101325_LeiTaiSaiInfo
{
	/// <summary>
	/// The payload is read in full into a LeiTaiSaiInfo and kept in HKLeiTaiSaiData.
	/// </summary>
	public static void parseData()
	{
		LeiTaiSaiInfo leiTaiSaiInfo = new LeiTaiSaiInfo();
		leiTaiSaiInfo.isOpen = HKNetCore.HKNetWorkMessageBack.ReadByte();
		leiTaiSaiInfo.surplusTime = HKNetCore.HKNetWorkMessageBack.ReadInt();
		leiTaiSaiInfo.isJoin = HKNetCore.HKNetWorkMessageBack.ReadByte();
		leiTaiSaiInfo.integral = HKNetCore.HKNetWorkMessageBack.ReadInt();
		leiTaiSaiInfo.rankIng = HKNetCore.HKNetWorkMessageBack.ReadInt();
		
		// A count of 0 reads no entries; otherwise the count sets how many name, points and rank
		// triples follow.
		int length = HKNetCore.HKNetWorkMessageBack.ReadInt();
		if(length != 0){
			for( int i=0; i < length; i++){
				RankIngInfo rankIngInfo = new RankIngInfo();
				rankIngInfo.name = HKNetCore.HKNetWorkMessageBack.ReadString();
				rankIngInfo.integral = HKNetCore.HKNetWorkMessageBack.ReadInt();
				rankIngInfo.rankIng = HKNetCore.HKNetWorkMessageBack.ReadInt();
				leiTaiSaiInfo.list.Add(rankIngInfo);
			}
		}

		GameObject window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.LeiTaiSaiTiaoZhanWindow, false);
		HKLeiTaiSaiTiaoZhanWindow tiaoZhanWindow = window.GetComponent<HKLeiTaiSaiTiaoZhanWindow>();
		// Byte flags become bools by comparing with 1, so any other value reads as false.
		HKLeiTaiSaiData.isOpen = leiTaiSaiInfo.isOpen == 1;
		HKLeiTaiSaiData.openTime = leiTaiSaiInfo.surplusTime;
		HKLeiTaiSaiData.isBaoMing = leiTaiSaiInfo.isJoin == 1;
		HKLeiTaiSaiData.titleIntegral = leiTaiSaiInfo.integral;
		HKLeiTaiSaiData.currPaiMing = leiTaiSaiInfo.rankIng;
	}
}

/// <summary>
/// Holds one parsed arena status message; list starts empty and parseData fills it.
/// </summary>
public class LeiTaiSaiInfo
{
	public byte isOpen;
	public int surplusTime;
	public byte isJoin;
	public int integral;
	public int rankIng;
	public List<RankIngInfo> list = new List<RankIngInfo>();
}

/// <summary>
/// One ranking row: name, points and rank as sent.
/// </summary>
public class RankIngInfo
{
	public string name;
	public int integral;
	public int rankIng;
}
