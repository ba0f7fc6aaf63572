/*
 * Lets the player pick a gambling type for the map and shows the result. OnOpen shows Windows[0]
 * with the choice when the map's GamblingType is None; otherwise it shows Windows[1], cleared and
 * waiting for SetResultData. OnSelect writes the choice straight onto the map, so the toggles,
 * buttons and QueRomitManager share that state. Gambling sends the request, and Cancle resets the
 * type to None before closing.
 */
using UnityEngine;

public class HKUIQueRomitGamblingWindow : HKUIWindowBase {

    /// <summary>
    /// Time the window opened; CloseResultWindow ignores clicks within one second of it.
    /// </summary>
    private float CloseLockTime;

    public HKUIButton[] Buttons;

    public HKUIQueRomitGamblingToggle[] Toggles;
    public GameObject[] Windows;

    public UILabel ResultWindowDes;
    public ParticleSystem ResultFx;
    public UILabel ResultTitle;

    public override void OnOpen()
    {
        if (HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().Map.GamblingType == QueRomitDefine.QRGamblingType.None)
        {
            Windows[0].SetActive(true);
            Windows[1].SetActive(false);
            OnSelect(QueRomitDefine.QRGamblingType.None);
        }
        else
        {
            Windows[0].SetActive(false);
            Windows[1].SetActive(true);
            ResultWindowDes.text = string.Empty;
            ResultFx.Clear();
        }

        CloseLockTime = Time.time;
    }

    public void SetResultData(string _title,string _str )
    {
        ResultTitle.text = _title;
        ResultWindowDes.text = _str;
        ResultFx.Play();
    }


    public void OnSelect(QueRomitDefine.QRGamblingType _type)
    {
        // Selecting the type that is already chosen turns it back to None, so a toggle acts as an
        // on/off switch.
        if (_type == HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().Map.GamblingType)
        {
            _type = QueRomitDefine.QRGamblingType.None;
        }

        Toggles[0].OnSelected(_type == Toggles[0].myType);
        Toggles[1].OnSelected(_type == Toggles[1].myType);
        HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().Map.GamblingType = _type;

        // With no type chosen, Buttons[1] is shown instead of Buttons[0]; a choice swaps them.
        if (_type == QueRomitDefine.QRGamblingType.None)
        {
            Buttons[0].gameObject.SetActive(false);
            Buttons[1].gameObject.SetActive(true);
        }
        else
        {
            Buttons[0].gameObject.SetActive(true);
            Buttons[1].gameObject.SetActive(false);
        }
    }

    public void Cancle()
    {
        HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().Map.GamblingType = QueRomitDefine.QRGamblingType.None;
        HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().SetDice(true);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.QueRomitGamblingWindow);
    }

    public void Gambling()
    {
        HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().ReqGambling();
    }

    public void CloseResultWindow()
    {
        // Example: opened at 10.0 s, a click at 10.8 s is ignored and a click at 11.1 s closes the
        // result window.
        if (Time.time - CloseLockTime > 1.0f)
        {
            HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().CloseGamblingReultWindow();
        }
    }
}
