/*
 * One day tab in the carnival strip: setting Data writes the day label, a click forwards the tab
 * to onTabClick, and the owner drives the selected look, black tint and tip marker.
 * SetBlackAndWhite should come before SetSelectState, because a black tab keeps its label colour
 * when selection changes.
 */
using UnityEngine;

public class HKCarnivalTab : MonoBehaviour
{
    public delegate void OnTabClickDelegate(HKCarnivalTab _tab);

    public UISprite normalBg;
    public UISprite selectBg;
    public UILabel tagLabel;
    public UISprite tipSp;

    
    public int _data;
    public int Data
    {
        get { return _data; }
        set
        {
            _data = value;
            if (tagLabel != null)
            {
                // Data indexes HKItemDefine.ChinaNumber directly, so it must lie within that
                // array's range.
                tagLabel.text = string.Format("第{0}天",HKItemDefine.ChinaNumber[_data]);
            }
        }
    }

    public OnTabClickDelegate onTabClick;

    void Awake()
    {
        if (tipSp != null)
        {
            // The tip marker stays hidden until ShowTip turns it on.
            tipSp.enabled = false;
        }
    }

    void OnClick()
    {
        if (this.onTabClick != null)
        {
            this.onTabClick(this);
        }
    }

    public void SetSelectState(bool _isSelect)
    {
        if (selectBg != null)
        {
            selectBg.enabled = _isSelect;
        }
        if(!isBlack && tagLabel != null)
        {
            tagLabel.color = _isSelect ? new Color(47f / 255, 220 / 255f, 214 / 255f) : new Color(199 / 255f,232 / 255f, 239/ 255f);
        }
    }

    private bool isBlack = false;
    public void SetBlackAndWhite(bool _isBlack)
    {
        this.isBlack = _isBlack;
        Color spr_color = isBlack ? Color.black : Color.white;
        this.normalBg.color = spr_color;
        this.selectBg.color = spr_color;
    }

    public void ShowTip(bool _isShow)
    {
        if (tipSp != null)
        {
            tipSp.enabled = _isShow;
        }
    }
}
