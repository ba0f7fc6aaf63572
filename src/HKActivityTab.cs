/*
 * A tab for one HKActivityData. It shows tab_name, recolours itself when selected, shows markGo
 * when time_type is 0 and shows tipSp from vo.showTip. Clicks are reported through onTabClick.
 */
using UnityEngine;

public class HKActivityTab : MonoBehaviour
{
    public UILabel titleLabel;
    public UISprite normal_bg;
    public UISprite select_sp;
    public UISprite tipSp;

    public GameObject markGo;

    public HKActivityData vo;

    string titleName;
    bool isSelect;

    public HKActivityTab.OnTabClickDelegate onTabClick;

    public void SetData(HKActivityData _data)
    {
        vo = _data;

        // Binding new data always leaves the tab unselected, so the owner has to call
        // SetSelectState(true) afterwards.
        SetSelectState(false);

        titleLabel.text = vo.tab_name;

        if (markGo != null)
        {
            markGo.SetActive(vo.time_type == 0);
        }

        CheckTip();
    }

    public void SetSelectState(bool _isSelect)
    {
        isSelect = _isSelect;

        titleLabel.color = isSelect ? new Color(47f / 255f, 220f / 255f, 214f / 255f) : new Color(199f / 255f, 232f / 255f, 239f / 255f);

        if (select_sp != null)
        {
            select_sp.enabled = isSelect;
        }
    }

    /// <summary>
    /// NGUI sends the OnClick message to this GameObject, and the tab passes itself to the owner's
    /// handler.
    /// </summary>
    void OnClick()
    {
        if (onTabClick != null)
        {
            onTabClick(this);
        }
    }

    public void CheckTip()
    {
        if (tipSp != null)
        {
            tipSp.gameObject.SetActive(vo.showTip);
        }
    }

    /// <summary>
    /// Overrides the tip without changing vo.showTip, so the next CheckTip reverts to the data
    /// value.
    /// </summary>
    public void ShowTip(bool _isShow)
    {
        if (tipSp != null)
        {
            tipSp.gameObject.SetActive(_isShow);
        }
    }

    public delegate void OnTabClickDelegate(HKActivityTab _tab);
}
