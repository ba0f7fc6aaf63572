/*
 * Builds the hunt-kill history. Each record group becomes a list of item models sorted by ranking
 * and stored in racordDic under key i+1. Date entries are collected in dateModelList, and both
 * collections go to the manager's SetRecordData.
 */
using System.Collections.Generic;
using System.Linq;
using HKNetCore;

public class C101372_HuntKillRecord
{
    public static void parseData()
    {    
		List<HKHuntKillRecordDateItemModel> dateModelList = new List<HKHuntKillRecordDateItemModel>();
		HKHuntKillRecordDateItemModel dateModel;
		int key = 0;
		long keyDate;
		// tempDate starts at 0 and is never reset between groups, so date changes are tracked
		// across the whole message.
		long tempDate = 0;
		int allCount;

		Dictionary<int,List<HKHuntKillItemModel>> racordDic = new Dictionary<int,List<HKHuntKillItemModel>>();
		int recordCount = HKNetWorkMessageBack.ReadByte();
		for(int i=0;i<recordCount;i++){

			allCount = HKNetWorkMessageBack.ReadByte();

			// Keys run from 1 up to the group count, so the first group is stored under 1.
			key = i+1;
			dateModel = new HKHuntKillRecordDateItemModel();
			dateModel.id = key;

			List<HKHuntKillItemModel> dataItemList = new List<HKHuntKillItemModel>();

			for (int j = 0; j < allCount; j++){
				HKHuntKillItemModel modelData = new HKHuntKillItemModel();
				// Every item parsed here is tagged with type 2.
				modelData.type = 2;
				modelData.ranking = HKNetWorkMessageBack.ReadByte();
				modelData.job = HKNetWorkMessageBack.ReadByte();
				modelData.name = HKNetWorkMessageBack.ReadString();
				modelData.level = HKNetWorkMessageBack.ReadShort();
				modelData.killNum = HKNetWorkMessageBack.ReadByte();
				modelData.honor = HKNetWorkMessageBack.ReadInt();
				modelData.integral = HKNetWorkMessageBack.ReadInt();
				modelData.huntIntegral = HKNetWorkMessageBack.ReadInt();
				keyDate = HKNetWorkMessageBack.ReadLong();


				// A group's date entry is added only when an item's date differs from the last
				// date seen in any earlier group. For example, if groups 1 and 2 both carry date
				// D, only group 1's entry is added. A group with no items adds no date entry but
				// still gets an empty list in racordDic.
				if(tempDate != keyDate){
					tempDate = keyDate;
					dateModel.dt = CommonTools.GetDateTimeByJavaTime(keyDate);
					dateModel.dateStr = CommonTools.GetShorDateByJavaTime(keyDate);
					dateModelList.Add(dateModel);
				}

				dataItemList.Add(modelData);
			}

			// OrderBy sorts by ranking in ascending order and is stable, so items with equal
			// ranking keep their message order.
			dataItemList = dataItemList.OrderBy(model => model.ranking).ToList();
			racordDic.Add(key,dataItemList);
		}
			
		HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().SetRecordData(dateModelList,racordDic);
	}
}
