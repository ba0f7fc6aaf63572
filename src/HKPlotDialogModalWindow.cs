/*
 * Plot dialog driven by static state. PlayPlot opens the window if it is not showing, stores the
 * title, text and stay time in static fields and asks the UI manager to update the window.
 * OnUpdateInfo fades in on the first show and writes the translated labels. Update counts
 * CloseTime down and plays the fade in reverse at zero. Calling PlayPlot again while open replaces
 * the text and restarts the timer.
 */
using UnityEngine;


public class HKPlotDialogModalWindow : HKUIWindowBase {

    public TweenAlpha tween;

    public UILabel titleLabel;

    public UILabel textLabel;

    static float CloseTime = 2.0f;

    static bool isOpen = false;

    static string Title;

    static string Text;

    static HKPlotDialogModalWindow instance;


    //开启UI界面调用
    public override void OnOpen()
    {
        base.OnOpen();
    }

    //关闭UI界面是调用
    public override void OnClose()
    {
        base.OnClose();
        // Clearing the flag here makes the next PlayPlot open the window again.
        isOpen = false;
    }



    public static void PlayPlot(string _title , string _text , float _staytime = 2)
    {
        if (isOpen)
        {
           
        }
        else
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.PlotDialogModalWindow, false);
        }

        CloseTime = _staytime;
        Title = _title;
        Text = _text;

        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().UpdateWindow(HKUIDefine.WindowType.PlotDialogModalWindow);
       

    }

    public override void OnUpdateInfo()
    {
        if (!isOpen)
        {
            tween.PlayForward();
            isOpen = true;
        }
        titleLabel.text = HKTranslateTools.StringToDisplay(Title);
        textLabel.text = HKTranslateTools.StringToDisplay(Text);

        base.OnUpdateInfo();
    }

    void Update()
    {
        if (isOpen)
        {
            CloseTime -= Time.deltaTime;
            if( CloseTime <= 0)
            {
                isOpen = false;
                tween.PlayReverse();
            }
        }
    }
  }
