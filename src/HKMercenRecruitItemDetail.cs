/*
 * Shows the result of a single recruit and drives its "recruit again" button. `SetData` plays a
 * staged reveal: it shows the item face-down, fills it after 1.5 s, and re-enables clicks and the
 * again-cost display 1 s later. An again click goes through `HKMercenRecruitManager.AgainRecruit`.
 * If that sends a request, the close collider is disabled and a 5 s watchdog may re-enable it if
 * no result arrives. Two counters, `judgeRequestVal` and `judgeBackVal`, let each watchdog know
 * whether it is still current.
 */
using UnityEngine;

public class HKMercenRecruitItemDetail : MonoBehaviour
{
    /// <summary>
    /// `sprite_Close` and `item` must be assigned. `btnAgain` is optional, which is why only it is
    /// null-checked.
    /// </summary>
    private void Awake()
    {
        UIEventListener.Get(this.sprite_Close.gameObject).onClick += this.Close;
        UIEventListener.Get(this.item.gameObject).onClick += this.OnItemClick;
        if (null != this.btnAgain)
        {
            EventDelegate.Add(this.btnAgain.onClick, new EventDelegate.Callback(this.OnBtnClick));
        }
    }

    private void Start()
    {
    }

    /// <summary>
    /// `UIButton.current` is the button that fired this callback. The check makes sure only
    /// `btnAgain` triggers a re-recruit.
    /// </summary>
    private void OnBtnClick()
    {
        UIButton current = UIButton.current;
        if (current == this.btnAgain && HKSingletonMonoBehaviour<HKMercenRecruitManager>.GetInstance().AgainRecruit(this.btnAgain))
        {
            this.JudgeRequest();
        }
    }

    /// <summary>
    /// Bumps the request counter, hands that value to a new watchdog, and blocks closing until a
    /// result arrives or the watchdog fires.
    /// </summary>
    private void JudgeRequest()
    {
        this.judgeRequestVal++;
        this.handle(this.judgeRequestVal);
        this.sprite_Close.GetComponent<BoxCollider2D>().enabled = false;
    }

    /// <summary>
    /// The watchdog captures the counter value at request time. It re-enables closing only if no
    /// newer request was made and no result has been recorded since.
    /// </summary>
    private void handle(int _judgeRequestVal)
    {
        vp_Timer.In(5f, delegate()
        {
            // Example: with both counters at 1, a click raises the request counter to 2. If the
            // reply arrives at 3 s, `SetData` sets the back counter to 2, so the check fails and
            // the reveal re-enables clicks itself. With no reply, 2 == 2 and 2 != 1, so closing is
            // unlocked.
            if (_judgeRequestVal == this.judgeRequestVal && this.judgeRequestVal != this.judgeBackVal)
            {
                this.sprite_Close.GetComponent<BoxCollider2D>().enabled = true;
            }
        }, null);
    }

    /// <summary>
    /// Marks the latest request as answered. `SetData` calls this first, so any pending watchdog
    /// stops applying.
    /// </summary>
    private void JudgeBack()
    {
        this.judgeBackVal = this.judgeRequestVal;
    }

    private void Close(GameObject _go)
    {
        // Resets both counters to 1. This makes any pending watchdog's captured value (2 or more)
        // stale, so it does nothing after the panel is closed.
        this.judgeRequestVal = (this.judgeBackVal = 1);
        base.gameObject.SetActive(false);
        // If the recruit window is open, only its detail view is closed. Otherwise the panel was
        // shown from the mercenary-get window, and that window is closed instead.
        if (HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.MercenRecruitWindow))
        {
            GameObject window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MercenRecruitWindow, false);
            HKMercenRecruitWindow component = window.GetComponent<HKMercenRecruitWindow>();
            if (component != null && component.gameObject.activeInHierarchy)
            {
                component.CloseDetail();
            }
        }
        else
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.MercenGetWindow, true);
        }
    }

    /// <summary>
    /// Each call counts as the answer to the latest request, so `JudgeBack` runs before anything
    /// else.
    /// </summary>
    public void SetData(HKMercenAndItemModel _data)
    {
        this.JudgeBack();
        if (null != this.btnAgain)
        {
            this.btnAgain.gameObject.SetActive(true);
        }
        if (null != this.label_ShenShengLastNum)
        {
            this.label_ShenShengLastNum.gameObject.SetActive(false);
        }
        base.gameObject.SetActive(true);
        // Disables the close and item colliders and hides the again controls for the length of the
        // reveal, so the result can't be clicked half-shown.
        this.SetSprite_CloseClick(false);
        this.item.ShowDefault(true);
        HKAudio.Play("Sound_UI_MercenSLC_01", 1f);
        // Nested timers: item data is filled at 1.5 s, and input returns at about 2.5 s.
        vp_Timer.In(1.5f, delegate()
        {
            this.item.SetData(_data);
            vp_Timer.In(1f, delegate()
            {
                this.SetSprite_CloseClick(true);
            }, null);
        }, null);
    }

    /// <summary>
    /// Forwards the clicked object's `HKMercenRecruitTenItem` component to the subscriber, if there
    /// is one.
    /// </summary>
    private void OnItemClick(GameObject go)
    {
        if (this.OnItemDetailClick != null)
        {
            this.OnItemDetailClick(go.GetComponent<HKMercenRecruitTenItem>());
        }
    }

    /// <summary>
    /// Close, item and again controls are always switched together.
    /// </summary>
    private void SetSprite_CloseClick(bool b)
    {
        this.sprite_Close.GetComponent<BoxCollider2D>().enabled = b;
        this.item.GetComponent<BoxCollider2D>().enabled = b;
        this.ShowAgainObj(b);
    }

    public void ShowItemParticle(bool b)
    {
        this.item.ShowItemParticle(b);
    }

    /// <summary>
    /// Without an `againObj` nothing happens. The cost is refreshed only when the controls are
    /// being shown.
    /// </summary>
    private void ShowAgainObj(bool b)
    {
        if (null == this.againObj)
        {
            return;
        }
        this.againObj.SetActive(b);
        if (!b)
        {
            return;
        }
        this.SetAgainData();
    }

    /// <summary>
    /// The cost comes from the manager's current `recruitType`. A cost of 0 hides the label, and
    /// the icon is set only when a cost is shown.
    /// </summary>
    public void SetAgainData()
    {
        HKTreaSureDefine.TreaSureType treaSureType;
        int againCoin = HKSingletonMonoBehaviour<HKMercenRecruitManager>.GetInstance().GetAgainCoin(out treaSureType);
        this.labelAgainCoin.gameObject.SetActive(againCoin > 0);
        if (againCoin > 0)
        {
            this.labelAgainCoin.text = againCoin.ToString();
            HKIconManager.SetImage(this.spriteAgainCoin, HKAtlasDefine.COMMON_ICON, CommonTools.GetIconByType(treaSureType), false);
        }
    }

    /// <summary>
    /// The text is always set, but the label is visible only while `recruitType` is 1.
    /// </summary>
    public void SetLastNum(string str)
    {
        if (null == this.label_ShenShengLastNum)
        {
            return;
        }
        int recruitType = HKSingletonMonoBehaviour<HKMercenRecruitManager>.GetInstance().recruitType;
        this.label_ShenShengLastNum.gameObject.SetActive(recruitType == 1);
        this.label_ShenShengLastNum.text = str;
    }

    public HKMercenRecruitTenItem item;

    public UISprite sprite_Close;

    public GameObject againObj;

    public UIButton btnAgain;

    public UILabel labelAgainCoin;

    public UISprite spriteAgainCoin;

    public UILabel label_ShenShengLastNum;

    /// <summary>
    /// Both counters start equal, so no watchdog can fire before the first request.
    /// </summary>
    public int judgeRequestVal = 1;

    public int judgeBackVal = 1;

    public HKMercenRecruitItemDetail.OnItemDetailClickDelegate OnItemDetailClick;

    public delegate void OnItemDetailClickDelegate(HKMercenRecruitTenItem _item);
}
