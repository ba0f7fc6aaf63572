/*
 * Debug panel whose LoadData button loads all spell data and looks up spell 1001; the print name
 * button does nothing.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class HKYuTestData : MonoBehaviour{

	HKSpellDataBase skillJsonBaseDat;
	public string labelTest;

	void OnGUI(){
		if(GUILayout.Button("LoadData",GUILayout.Width(200),GUILayout.Height(100))){
			HKSingletonMonoBehaviour<HKSpellDataManager>.GetInstance().LoadAllSpellData(()=>{

			});
		
			// This runs right after LoadAllSpellData returns, not inside its empty callback.
			HKSpellDataBase data = HKSingletonMonoBehaviour<HKSpellDataManager>.GetInstance().GetSpellDataById(1001);
			if(data!=null){
			}
		}
		
		if(GUILayout.Button("print name",GUILayout.Width(200),GUILayout.Height(100))){
		}
	}
}
