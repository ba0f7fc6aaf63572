/*
 * Applies a loyalty update from the server to one mercenary. It reads the mercenary's id and new
 * value, changes only that mercenary's loyalty field, refreshes the city tips, and passes the
 * value to the detail panel if that panel is showing.
 */
using HKNetCore;
using UnityEngine;

public class C101218_MercenLoyalty_Back
{
    public static void parseData()
    {
        int _id = HKNetWorkMessageBack.ReadInt();
        int _num = HKNetWorkMessageBack.ReadInt();
        
     
        HKMercenBaseData _mercen = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetMercenBaseDataById(_id);
        // An unknown id skips the data update, but the tips and panel refresh below still run.
        if (_mercen != null)
        {
            _mercen.loyalty = _num;  //只改变忠诚度
        }

        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().MercenShowTips();
        GameObject _go = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MercenWindow, false);
        if (null == _go || !_go.activeInHierarchy)
            return;

        HKMercenDetailInfo _Detailinfo = _go.GetComponent<HKMercenWindowManager>().detailInfo ;
        if (null == _Detailinfo || !_Detailinfo.gameObject.activeInHierarchy)
            return;

        _Detailinfo.ChangeLoyaltyForBack(_id, _num);
       
    }

}
