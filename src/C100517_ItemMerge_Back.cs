/*
 * Reads two integers from the incoming message and, when the item merge window exists, plays its
 * success effect with them.
 */
using HKNetCore;
using UnityEngine;

public class C100517_ItemMerge_Back : MonoBehaviour
{
	public static void parseData()
	{
		int baseid = HKNetWorkMessageBack.ReadInt();
        int plus = HKNetWorkMessageBack.ReadInt();
        HKItemMergeWindow mergeui = HKUIManager.GetInstance().GetWindow<HKItemMergeWindow>(HKUIDefine.WindowType.ItemMergeWindow);
        if (mergeui != null)
        {
            mergeui.ShowSucceedEffect(baseid, plus);
        }
	}
}
