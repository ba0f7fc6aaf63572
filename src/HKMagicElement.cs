/*
 * Displays one magic attribute row of the refine window: the current value, a previewed value with
 * its allowed range, and a lock toggle. A toggle change updates the lock label and calls
 * onLockStateChange with this row, which is how the window recounts locks. equipLevel must be set
 * before SetMagic or SetPreviewMagic, because both color values by it and the preview range is
 * looked up by it.
 */
using UnityEngine;

//魔法属性显示控件
public class HKMagicElement : MonoBehaviour
{
    public UILabel title_now_Label;
    public UILabel title_preview_Label;
    public UILabel value_now_Label;
    public UILabel value_preview_Label;
    public UILabel limit_preview_Label;

    public UIToggle lockToggle;
    public UILabel lockLabel;

    public int equipLevel;

    public OnLockStateChangeDelegate onLockStateChange;

    public delegate void OnLockStateChangeDelegate(HKMagicElement _element);

    public HKMagicElement()
    {
    }

    void Awake()
    {
        EventDelegate.Add(this.lockToggle.onChange, this.OnToggleChange);
        // Every row starts with all five value labels empty.
        this.ClearData();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnToggleChange()
    {
        // Reads the toggle from UIToggle.current, so this handler relies on being called from the
        // toggle's onChange.
        UIToggle toggle = UIToggle.current;
        if (toggle.value)
        {
            this.lockLabel.text = "已锁定";
            this.lockLabel.color = new Color(47 / 255f, 220 / 255f, 214 / 255f);
        }
        else
        {
            this.lockLabel.text = "未锁定";
            this.lockLabel.color = new Color(94 / 255f, 116 / 255f, 121 / 255f, 255 / 255f);
        }
        if (this.onLockStateChange != null)
        {
            this.onLockStateChange(this);
        }
    }

    /// <summary>
    /// 获取锁定状态
    /// </summary>
    /// <returns></returns>
    public bool GetLockState()
    {
        return this.lockToggle.value;
    }

    public void Reset()
    {
        // Sets the toggle to unlocked and also writes the unlocked label text and color directly.
        this.lockToggle.value = false;
        this.lockLabel.text = "未锁定";
        this.lockLabel.color = new Color(94 / 255f, 116 / 255f, 121 / 255f, 255 / 255f);
        this.ClearData();
    }

    public void ClearData()
    {
        this.title_now_Label.text = string.Empty;
        this.title_preview_Label.text = string.Empty;
        this.value_now_Label.text = string.Empty;
        this.value_preview_Label.text = string.Empty;
        this.limit_preview_Label.text = string.Empty;
    }

    public void SetMagic(HKProperty _property)
    {
        // ClearData empties all five labels, and then only the current-value labels are filled.
        // double.Parse throws if strValue is not numeric.
        this.ClearData();
        HKPropertyType proType = HKSpritePropertyDefine.GetPropertyType(_property.propertyKey);
        this.title_now_Label.text = proType.keyname;
        this.value_now_Label.text = _property.strValue;
        this.title_now_Label.color = this.value_now_Label.color = HKItemDefine.GetMagicQuality(this.equipLevel, _property.propertyKey, double.Parse(_property.strValue));
    }

    public void SetPreviewMagic(HKMagicElementPreviewInfo previewData)
    {
        // The toggle is set from the preview's lock flag before the labels are filled.
        this.lockToggle.value =  previewData.isLock;

        HKPropertyType proType = HKSpritePropertyDefine.GetPropertyType(previewData.elementProperpty.propertyKey);
        this.title_preview_Label.text = proType.keyname;
        this.value_preview_Label.text = previewData.elementProperpty.strValue;
        this.title_preview_Label.color = this.value_preview_Label.color = HKItemDefine.GetMagicQuality(this.equipLevel, previewData.elementProperpty.propertyKey, double.Parse(previewData.elementProperpty.strValue));
        // The range comes from the limit table row keyed by equipLevel. With the 0.### format, min
        // 1.5 and max 12 print as (1.5-12).
        Table_MagicLimitModel model = HKSingletonMonoBehaviour<HKEquipMagicLimitManager>.GetInstance().GetDataById(this.equipLevel);
        double max, min;
        model.GetMagicLimit(previewData.elementProperpty.propertyKey, out max, out min);
        this.limit_preview_Label.text = "(" + min.ToString("0.###") + "-" + max.ToString("0.###") + ")";
        // Places the range label at the value label's x plus its width plus 16, so it follows the
        // length of the value text.
        this.limit_preview_Label.transform.localPosition = new Vector3(this.value_preview_Label.transform.localPosition.x + this.value_preview_Label.width + 16, this.limit_preview_Label.transform.localPosition.y, this.limit_preview_Label.transform.localPosition.z);
    }

    public void SetToggleeState(bool _state)
    {
        this.lockToggle.value = _state;
    }
}
