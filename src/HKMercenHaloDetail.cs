/*
 * Halo panel for one mercenary. SetData switches the panel between two modes: a mercenary with a
 * halo can upgrade it with debris, and one without a halo can get a random halo using item
 * HALO_GET_ITEM_ID. Both buttons share OnBtnClick, which runs local count checks before sending
 * MerceHaloUpdate or MercenGetHalo for the mercenId stored by the last SetData call.
 * SetDataForUpGrade looks up the new level's row and redraws the panel.
 */
using UnityEngine;

/// <summary>
/// 佣兵光环详情面板：显示当前光环与升级消耗(光环碎片)，没有光环时消耗道具随机获取一个光环
/// </summary>
public class HKMercenHaloDetail : MonoBehaviour
{
    /// <summary>
    /// 获取光环消耗的道具
    /// </summary>
    private const int HALO_GET_ITEM_ID = 9448;

    public GameObject m_btnClose;
    public UILabel m_LabelName;
    public UISprite m_SpriteIcon;
    public UILabel m_LabelDesc;
    public UILabel m_costLabel;
    public UIButton m_btnUpGrade;
    public UIButton m_btnGet;

    /// <summary>
    /// 当前显示的光环id，0表示面板关闭或没有光环
    /// </summary>
    public int currId;

    private int mercenId;
    private HKMercenHalo currModel;

    void Awake()
    {
        EventDelegate.Add(m_btnUpGrade.onClick, OnBtnClick);
        EventDelegate.Add(m_btnGet.onClick, OnBtnClick);
    }

    /// <summary>
    /// UIButton.current tells the two buttons apart, so this handler relies on being called from a
    /// button click.
    /// </summary>
    private void OnBtnClick()
    {
        UIButton uiButton = UIButton.current;
        if (uiButton == m_btnUpGrade)
        {
            if (currModel == null)
            {
                return;
            }
            // A next_level_debris of 0 marks the top level, so no request is sent.
            if (currModel.next_level_debris == 0)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("光环已达到最大等级", false);
                return;
            }
            // The local check needs the owned debris count to be at least next_level_debris. For
            // example, 3 owned against 5 needed shows a tip and sends nothing.
            if (HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(currModel.halo_debris_id) < currModel.next_level_debris)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("光环碎片不足", false);
                return;
            }
            HKRequestManager.getInstance().MerceHaloUpdate(mercenId);
        }
        else if (uiButton == m_btnGet)
        {
            int leftCount = 0;
            // The index returned here goes out with the get request; the count check that follows
            // runs on the total count, not on this index.
            int minIndex = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().GetIndexByMinNum(HALO_GET_ITEM_ID, out leftCount);
            // The number needed to get a halo comes from HKMercenNetData.getMercenHaloForNum, not
            // from a table row.
            if (HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(HALO_GET_ITEM_ID) < HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().getMercenHaloForNum)
            {
                HKItemDataBase itemData = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(HALO_GET_ITEM_ID);
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("{0}数量不足", itemData == null ? string.Empty : itemData.name_i18n), false);
                return;
            }
            HKRequestManager.getInstance().MercenGetHalo(mercenId, minIndex);
        }
    }

    /// <summary>
    /// 光环升级成功后刷新
    /// </summary>
    public void SetDataForUpGrade(HKMercenBaseData _data)
    {
        HKAudio.Play("Sound_UI_Fx_SpriteUpgrade");
        // The row is looked up by the new haloId and haloLevel. If no row matches, the model is
        // null and the panel falls back to the get-halo view.
        HKMercenHalo model = HKSingletonMonoBehaviour<HKMercenHaloManager>.GetInstance().GetMercenHaloById(_data.haloId, _data.haloLevel);
        SetData(_data.id, model, _data);
    }

    /// <summary>
    /// _model 为 null 表示佣兵还没有光环
    /// </summary>
    public void SetData(int _mercenId, HKMercenHalo _model, HKMercenBaseData _data)
    {
        mercenId = _mercenId;
        currModel = _model;
        // currId falls back to 0 when _data is null, even if a model is passed in.
        currId = _data != null ? _data.haloId : 0;
        // Button visibility is set before the early returns below so that each path leaves the
        // correct button shown.
        m_btnUpGrade.gameObject.SetActive(_model != null);
        m_btnGet.gameObject.SetActive(_model == null);
        if (_model == null)
        {
            HKItemDataBase itemData = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(HALO_GET_ITEM_ID);
            m_LabelName.text = string.Empty;
            m_LabelDesc.text = string.Format(HKI18NDefine.Mercen_HaloDesc, itemData == null ? string.Empty : itemData.name_i18n);
            m_costLabel.text = string.Empty;
            return;
        }
        m_LabelName.text = string.Format("[C6E8EF]{0}[-]", _model.halo_name_i18n);
        HKIconManager.SetImage(m_SpriteIcon, HKAtlasDefine.MERCEN_ICON, _model.icon);
        m_LabelDesc.text = string.Empty;
        if (_model.next_level_debris == 0)
        {
            m_costLabel.text = "[5B7276]已达到最大等级[-]";
            // At the top level the upgrade button is hidden again, even though it was shown just
            // above.
            m_btnUpGrade.gameObject.SetActive(false);
            return;
        }
        int debrisCount = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(_model.halo_debris_id);
        // NGUI colour tags print owned/needed, with the owned count drawn red when it is short.
        // For example, 3 owned and 5 needed prints a red 3, then /5.
        m_costLabel.text = string.Format("[{2}]{0}[-][2fdcd6]/[-][C7E8ED]{1}[-]", debrisCount, _model.next_level_debris, debrisCount >= _model.next_level_debris ? "C7E8ED" : "FF0000");
    }
}
