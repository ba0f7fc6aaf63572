using HKNetCore;

/// <summary>
/// 103304_Carnival_Data_Back.cs
/// </summary>
public class C103304_Carnival_Data_Back
{
    /// <summary>
    /// 周周有礼: b today (the carnival day reached), l validity time, b open (1), then b n 3D model
    /// entries for the days' tasks, read as C_103901 reads its model.
    /// </summary>
    public static void parseData()
    {
        HKActivityDataManager _manager = HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance();
        _manager.Carnival_ToDay = HKNetWorkMessageBack.ReadByte();
        _manager.Carnival_Validity_Time = HKNetWorkMessageBack.ReadLong();
        _manager.Carnival_isOpen = HKNetWorkMessageBack.ReadByte() == 1;
        _manager.Carnival3DModelData.Clear();
        var _size = HKNetWorkMessageBack.ReadByte();
        for (var i = 0; i < _size; i++)
        {
            HKActivity3DModelVo _vo = new HKActivity3DModelVo();
            _vo.task_dialy_id = HKNetWorkMessageBack.ReadInt();
            _vo.background_img = HKNetWorkMessageBack.ReadString();
            _vo.model_type = (HKInnerAdDefine.ModelType)HKNetWorkMessageBack.ReadByte();
            _vo.model_param = HKNetWorkMessageBack.ReadString();
            _vo.local_scale = HKNetWorkMessageBack.ReadFloat();
            _vo.offset_value = HKNetWorkMessageBack.ReadString();
            _vo.ParseEquip();
            _manager.Carnival3DModelData[_vo.task_dialy_id] = _vo;
        }

        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().CheckCarnivalShowTip();
        HKCarnivalWindow carnivalWin = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKCarnivalWindow>(HKUIDefine.WindowType.CarnivalWindow, false);
        if (carnivalWin != null && carnivalWin.gameObject.activeInHierarchy)
        {
            carnivalWin.RefreshData();
        }
    }
}
