/*
 * One date tab in the record window. It keeps its model so its label can be recoloured when the
 * selection changes, and exposes the model id for click lookup.
 */
using UnityEngine;

public class HKHuntKillRecordDateItem : MonoBehaviour
{
    public UILabel labelDate;

    public int id = 0;

    private HKHuntKillRecordDateItemModel currModel= null;

    public void SetData(HKHuntKillRecordDateItemModel _model)
    {
        // The model is stored even when null, so later SetDateLabel calls do nothing and id keeps
        // its old value.
        this.currModel = _model;
        if (_model == null)
        {
            return;
        }
        this.id = _model.id;
        this.SetDateLabel(false);
    }

    public void SetDateLabel(bool isSelected)
    {
        if (this.currModel == null)
        {
            return;
        }
        // Selected tabs use colour 2fdcd6 and others use c7e8ef, as an NGUI colour tag around
        // dateStr.
        this.labelDate.text = string.Format("[{1}]{0}[-]", this.currModel.dateStr, isSelected ? "2fdcd6" : "c7e8ef");
    }
}
