/*
 * Login UI logic whose click override is empty and skips the base handler.
 */
using Assets.CymeRix.HKModel.HKUI.L;
using UnityEngine;

public class HKUILoginGame : HKUIBaseL
{

    public HKUILoginGame(UILogicType _type, HKUIInterface _interface)  : base(_type, _interface) {
     }

    public override void OnClick()
    {
    }

}
