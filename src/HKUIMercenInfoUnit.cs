/*
 * Shows one mercenary's icon, name, level, power and grade icon, looked up by id from
 * HKMercenNetData.
 */
using UnityEngine;

public class HKUIMercenInfoUnit : MonoBehaviour
{
    int MercenId;

    public UISprite Icon;
    public UISprite QualityBackground;
    public UISprite QualityIcon;
    public UILabel Name;
    public UILabel LV;
    public UILabel Gs;

    public void SetData(int _id)
    {
        // When _id equals MercenId the unit is only made visible and its labels are left as they
        // are.
        if (_id == MercenId)
        {
            gameObject.SetActive(true);
            return;
        }

        HKMercenBaseData mercenBaseData = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetMercenBaseDataById(_id);
        // An unknown id logs an error and leaves the previous display and visibility unchanged.
        if (mercenBaseData == null)
        {
            HKDebug.Error("没有找到佣兵数据，id：" + _id);
            return;
        }

        Icon.spriteName = mercenBaseData.model.icon;
        Name.text = mercenBaseData.model.m_name_i18n;
        LV.text = mercenBaseData.level.ToString();
        Gs.text = mercenBaseData.PowerValue.ToString();
        QualityIcon.spriteName = HKItemDefine.GetMercenGradeIcon((byte)mercenBaseData.model.grade);
    }
}
