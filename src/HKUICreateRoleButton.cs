/*
 * Create-role button logic that sends a role creation request with the name typed into the first
 * parameter object of the clicked UI.
 */
using Assets.CymeRix.HKModel.HKUI.L;
using System;
using UnityEngine;

public class HKUICreateRoleButton : HKUIBaseL
{

    public HKUICreateRoleButton(UILogicType _type, HKUIInterface _interface) 
		: base(_type, _interface)
	 {
    }

    public override void OnClick()
    {
		string name = string.Empty  ;
		// Any exception along this chain, or an empty name, ends the click without sending the
		// request or running the base handler.
		try{
            name = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().currentClick.GetComponent<HKUIInterface>().gameObjectsParams[0].GetComponent<UIInput>().value;
		} catch(Exception){       
			HKDebug.LogOrange("有东西空了，来看看");
			return ;
		}
		
        if (string.IsNullOrEmpty(name))
        {
            return;
        }
        HKRequestManager.getInstance().reqCreateRole(name, 0, 1);    
        base.OnClick();
    }

}
