/*
 * Stores the position count from the server reply, then refreshes the mercenary fight panel only
 * when the mercenary window and that panel are both open and active in the hierarchy.
 */
using UnityEngine;
using HKNetCore;
public class C101215_MercenBuyPostion_Back
{
    public static void parseData()
    {
        byte _num = HKNetWorkMessageBack.ReadByte();
        HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().PositionNum = _num;

        GameObject _go = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MercenWindow, false);
        if (null == _go || !_go.activeInHierarchy)
            return;
        MercenGoFight _fight = _go.GetComponent<HKMercenWindowManager>().fightWin;
        if (!_fight.gameObject.activeInHierarchy)
        {
            return;
        }
        _fight.SetData(null);
    }
}
