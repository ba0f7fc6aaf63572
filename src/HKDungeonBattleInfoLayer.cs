/*
 * Fills the battle-log list each time the layer is enabled. It copies every record from
 * HKDungeonNetData's battle dictionary into an object list, reverses the dictionary's enumeration
 * order and hands the list to the list control. The back button broadcasts event 1118 with "Menu".
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
public class HKDungeonBattleInfoLayer : MonoBehaviour
{

	public AdvenceListContent m_advenceList;
	public UIButton m_backButton;
	void Awake ()
	{
		EventDelegate.Add (m_backButton.onClick, CloseLayer);
	}	
	void OnEnable ()
	{
	
		CreateBattleItems ();
	}
	//创建item
	public void CreateBattleItems ()
	{
		Dictionary<int, HKDungeonBattleBaseData> tempDic = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance ().m_dungeonBattleDataDic;
		//将字典的键转为int[]数组
		int[] indexs = tempDic.Keys.ToArray ();
		int indexs_i;
		HKDungeonBattleBaseData m_data;
		//创建列表
		List<object> outData = new List<object> ();
		// Values are collected through a key array, so the list holds one entry per dictionary
		// key.
		for (int i = 0; i < indexs.Length; i++) {
			
			indexs_i = indexs [i];
			m_data = tempDic [indexs_i];
			outData.Add (m_data);
		}
		// Reversing inverts the enumeration order of the dictionary before display.
		outData.Reverse ();
		m_advenceList.setData (outData);
	}
	
	//返回地牢菜单界面
	private void CloseLayer ()
	{
		
		HKEventSystem.getInstance ().broadcastEvent (1118, "Menu");
		
		
	}	
}
