/*
 * One selectable entry in the peerage list. The static current field, which
 * HKUIPeerageWindow.OnSelected also sets, holds the single highlighted unit. The Shader object
 * dims a normal unit and is turned off when the unit is selected. The Selected marker shows only
 * on the unit holding the current peerage.
 */
using UnityEngine;

public class HKUIPeerageUnit : MonoBehaviour
{
    public HKUIPeerageWindow window;
    public UILabel TitleUiLabel;
    public GameObject Selected;
    public GameObject Shader;

    [HideInInspector]
    public PeerageModel data;

    /// <summary>
    /// This field is static, so every unit shares it and it outlives any one window.
    /// </summary>
    public static HKUIPeerageUnit current = null;

    public void Init(PeerageModel _data)
    {
        data = _data;
        TitleUiLabel.text = _data.name_i18n;
        ToNormal();
    }

    public void ToNormal()
    {
        Shader.SetActive(true);
    }
    public void ToSelected()
    {
        Shader.SetActive(false);
    }

    public void WhoIsCurrent()
    {
        // This unit holds the current peerage model, so it takes current and the highlight from
        // the previous unit.
        if (HKSingletonMonoBehaviour<HKPeerageManager>.GetInstance().Data.currentModel == data)
        {
            if (current != null)
            {
                current.ToNormal();
            }
            current = this;
            ToSelected();
            Selected.SetActive(true);
        }
        else if (HKSingletonMonoBehaviour<HKPeerageManager>.GetInstance().Data.ViewModel == data)
        {
            Selected.SetActive(false);
        }
        else
        {
            Selected.SetActive(false);
        }
    }

    /// <summary>
    /// This is the NGUI click message; the selection logic lives in the window.
    /// </summary>
    void OnClick()
    {
        window.OnSelected(this);
    }
}
