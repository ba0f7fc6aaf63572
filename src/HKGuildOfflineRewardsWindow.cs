/*
 * Shows accumulated guild offline coin rewards with a progress bar and a receive button. On open
 * it resets the bar and requests the data from the server. SetData then fills the labels and
 * enables the button only when currNum is non-zero. It either sizes the bar to the collectable
 * amount or, after a collection, tweens the bar down to zero and hides it.
 */
using UnityEngine;

public class HKGuildOfflineRewardsWindow : HKUIWindowBase
{
    public UIButton m_backButton;
    public UIButton btnReceive;
    public UISprite spriteProgressBG;
    public UISprite BloodBack;
    public UILabel labelProgress;
    public UILabel labelCurrNum;
    public UISprite sprteCurrNum;
    public UILabel labelDesc;
    private int alreadyNum;
    private int currNum;
    private int maxNum;



    void Start()
    {
        EventDelegate.Add(btnReceive.onClick, OnBtnClick);
        EventDelegate.Add(m_backButton.onClick, OnBtnClick);
    }
    public override void OnOpen()
    {
        BloodBack.width = 0;
        BloodBack.gameObject.SetActive(false);
        HKRequestManager.getInstance().GetGuildOfflineWin();
    }

    void OnBtnClick()
    {
        UIButton btn = UIButton.current;
        if (btn == btnReceive)
        {
            HKRequestManager.getInstance().GuildOfflineRewards();
        }
        else if (btn == m_backButton)
        {
            HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().CloseTwoLevelWin(HKUIDefine.WindowType.GuildOfflineRewardsWindow);
        }
    }

    private void SetBtnReceive(bool canReceive)
    {
        CommonTools.SetBtnState(btnReceive, canReceive);
    }

    public void SetData(int _alreadyNum, int _currNum, int _maxNum, int _isReceive)
    {
        alreadyNum = _alreadyNum;
        maxNum = _maxNum;
        currNum = _currNum;

        labelDesc.text = string.Format("[5E7279]离线后每分钟增加[2FDBD5]{0}[-]金币[-]", HKGameParam.guild_offline_minute_res);

        labelCurrNum.text = currNum.ToString();

        // Places the icon to the left of the label, at the label's x minus its width minus a
        // 10-unit gap. Example: a label at x = 100 with width 40 puts the icon at 50.
        float posX = labelCurrNum.transform.localPosition.x - (float)labelCurrNum.width - 10;
        sprteCurrNum.transform.localPosition = new Vector3(posX, sprteCurrNum.transform.localPosition.y, 0);

        labelProgress.text = string.Format("{0}/{1}", alreadyNum, maxNum);

        SetBtnReceive(currNum != 0);
        if (_isReceive == 1)
        {
            TweenWidth tw = BloodBack.GetComponent<TweenWidth>();
            tw.from = BloodBack.width;
            tw.to = 0;
            tw.enabled = true;
            tw.ResetToBeginning();
            // The finish handler is added only once, so repeated collections do not stack
            // duplicate handlers.
            if (tw.onFinished.Count == 0)
            {
                EventDelegate.Add(tw.onFinished, TweenWidthOnFinished);
            }
        }
        else
        {
            if (currNum > 0)
            {
                BloodBack.gameObject.SetActive(true);
                // The bar width is the fraction currNum/maxNum times the background width.
                // Example: currNum 30, maxNum 120 and a 400-wide background give a width of 100.
                BloodBack.width = (int)(((float)currNum / (float)maxNum) * spriteProgressBG.width);
            }
            else
            {
                BloodBack.width = 0;
                BloodBack.gameObject.SetActive(false);
            }

        }
    }

    void TweenWidthOnFinished()
    {
        BloodBack.gameObject.SetActive(false);
    }
}
