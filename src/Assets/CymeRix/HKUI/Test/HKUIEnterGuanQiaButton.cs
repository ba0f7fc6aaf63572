/*
 * Button logic that, on click, logs a message and sends an instance-enter request with the fixed
 * ids 4001 and 1001, then runs the base click handling.
 */
using Assets.CymeRix.HKModel.HKUI.L;
using UnityEngine;

namespace Assets.CymeRix.HKUI.Test
{
    public class HKUIEnterGuanQiaButton : HKUIBaseL
    {
        public HKUIEnterGuanQiaButton(UILogicType _type, HKUIInterface _interface) : base(_type, _interface)
        {
        }
        public override void OnClick()
        {
            HKDebug.LogOrange("进入副本");
            HKRequestManager.getInstance().reqInstanceEnter(4001, 1001);
            base.OnClick();
        }

    }
}
