/*
 * A health bar that follows one HKSpriteL. Each frame the slider value is set to hp / hp_max, and
 * a trailing back bar, BloodBack, shrinks toward that value every TimeSpace milliseconds. The back
 * bar shrinks one pixel of width at a time, or by steps on its own UISlider when Init is called
 * with _isSliderChange false. Init has to run before the fill follows the target, because it sets
 * isSet and chooses green or red sprites from the target's power. The slider widgets stay hidden
 * for the first ten frames and while the UI manager's SpriteUIBan is set.
 */
using System;
using UnityEngine;

public class HKUIXueTiao : MonoBehaviour
{
    public HKSpriteL data;
    public float TimeSpace;
    [HideInInspector]
    private UISlider  slider;
    public UISprite BloodBack;
    private UISlider BloodBackSlider;
    public UISprite Blood;
    private bool isSet;
    public UISprite MercenSprite;
    /// <summary>
    /// Counts Update calls until it passes 10; it is never reset, so the widgets are re-enabled
    /// only once.
    /// </summary>
    private int i;
    private DateTime lastTime = DateTime.Now;

    private bool isSliderChange = true;

    public float steps = 0.005f;

    void Start()
    {
        SetSlider();
            
    }

    private void SetSlider()
    {
        // Returns early on a second call, so the widgets are hidden only the first time.
        if (slider != null) return;
        slider = GetComponent<UISlider>();
        slider.backgroundWidget.enabled = false;
        slider.foregroundWidget.enabled = false;
        slider.transform.FindChild("Foregback").gameObject.SetActive(false);
    }



    public void Init(HKSpriteL target, bool _isSliderChange = true)
    {
        data = target;
        isSet = true;
        if (slider == null)
        {
            SetSlider();
        }
        // The back bar starts at full width so that it can trail down from there.
        BloodBack.width = slider.foregroundWidget.width;
        if (_isSliderChange == false)
        {
            if (BloodBackSlider == null)
            {
                BloodBackSlider = BloodBack.GetComponent<UISlider>();
            }
            // In slider mode the back bar starts full, at value 1.
            BloodBackSlider.value = 1f;
        }
        isSliderChange = _isSliderChange;
        if (MercenSprite != null)
        {
            if (target is HKMercenL &&
                target.power == HKSpriteDefine.HKSpritePower.Friendly)
            {
                MercenSprite.gameObject.SetActive(true);
            }
            else
            {
                MercenSprite.gameObject.SetActive(false);
            }
        }
        if (target.power == HKSpriteDefine.HKSpritePower.Friendly)
        {
            BloodBack.spriteName = "UI_line_Green";
            if (Blood != null)
            {
                Blood.spriteName = "UI_line_Green";
            }
        }
        else
        {
            BloodBack.spriteName = "UI_HPline_BG";
            if (Blood != null)
            {
                Blood.spriteName = "UI_HPline_Blood";
            }
        }
    }

    public void ChangeColor(Color _color)
    {
        // Exact Color.red and Color.green are the only inputs that change the sprites; any other
        // colour leaves them as they are.
        if (_color == Color.red)
        {
            BloodBack.spriteName = "UI_HPline_BG";
            if (Blood != null)
            {
                Blood.spriteName = "UI_HPline_Blood";
            }
        }
        if (_color == Color.green)
        {
            BloodBack.spriteName = "UI_line_Green";
            if (Blood != null)
            {
                Blood.spriteName = "UI_line_Green";
            }
        }
    }

    public void Update()
    {
        if (HKSingletonMonoBehaviour<HKUIManager>.GetInstance().SpriteUIBan)
        {
            slider.backgroundWidget.enabled = false;
            slider.foregroundWidget.enabled = false;
            slider.transform.FindChild("Foregback").gameObject.SetActive(false);
            return;
        }
        if (i <= 10)
        {
            if (i == 10)
            {
                slider.backgroundWidget.enabled = true;
                slider.foregroundWidget.enabled = true;
                // This runs only on the eleventh Update, when i equals 10; after that i becomes 11
                // and this block is skipped.
                slider.transform.FindChild("Foregback").gameObject.SetActive(true);
            }
            i++;
        }
        if (isSet && (data != null) && (data.HKTransform != null))

        {
            float value;
            if ((int) data.Data.hp <= 0)
            {
                value = 0f;
            }
            else
            {
                // Both values are truncated to int, and the float cast makes the division
                // fractional: hp 30.7 and hp_max 120 give 30/120 = 0.25.
                value = (float)(int) data.Data.hp/(int) data.Data.hp_max;
            }
            slider.value = value;
        }
        TimeSpan ts = DateTime.Now - lastTime;
        // Elapsed milliseconds are built from only the Seconds and Milliseconds parts of the
        // TimeSpan, which are then compared with TimeSpace.
        if (ts.Seconds* 1000 + ts.Milliseconds > TimeSpace)
        {
            if (isSliderChange)
            {
                // With a foreground width of 200 and a value of 0.5 the target is 100: a back bar
                // of 150 drops one pixel per interval until it snaps to 100. A target above the
                // current width, after healing, snaps the bar up at once.
                if (BloodBack.width >
                    slider.foregroundWidget.width*slider.value)
                {
                    BloodBack.width = BloodBack.width - 1;
                }
                else
                {
                    BloodBack.width = (int) (slider.foregroundWidget.width*slider.value);
                }
            }
            else
            {
                if (BloodBackSlider == null)
                {
                    BloodBackSlider = BloodBack.GetComponent<UISlider>();
                }
                // With the default steps of 0.005, falling from 1 to 0.5 takes 100 intervals.
                if (BloodBackSlider.value > slider.value)
                {
                    BloodBackSlider.value -= steps;
                }
                else
                {
                    BloodBackSlider.value = slider.value;
                }
            } 
            lastTime = DateTime.Now;

        }
    }

  

}
