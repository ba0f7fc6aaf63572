/*
 * Shows the ten-recruit results as ten cards. The cards are stacked at two centre slots, fanned
 * out to their recorded positions, and revealed in three waves from the centre outward. The
 * results are shuffled first, so result i goes to card i. Clicks stay disabled until the last
 * card's reveal has settled. The again button and 5 s close watchdog work as in the single-result
 * panel, using the same two counters. `itemListPostion` caches each card's home position and must
 * be captured before the cards are first moved.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKMercenRecruitTenDetail : MonoBehaviour
{
    /// <summary>
    /// Records the cards' home positions only if any cards are assigned. An empty list skips both
    /// the click wiring and the capture.
    /// </summary>
    private void Awake()
    {
        UIEventListener.Get(this.sprite_Close.gameObject).onClick += this.Close;
        if (null != this.btnAgain)
        {
            EventDelegate.Add(this.btnAgain.onClick, new EventDelegate.Callback(this.OnBtnClick));
        }
        if (this.items.Count == 0)
        {
            return;
        }
        foreach (HKMercenRecruitTenItem hkmercenRecruitTenItem in this.items)
        {
            UIEventListener.Get(hkmercenRecruitTenItem.gameObject).onClick += this.OnItemClick;
        }
        this.AddItemListPostion();
    }

    /// <summary>
    /// Captures positions only once. Later calls would otherwise record the stacked positions set
    /// by `SetDefaultTenData` instead of the real slots.
    /// </summary>
    private void AddItemListPostion()
    {
        if (this.itemListPostion.Count != 0)
        {
            return;
        }
        foreach (HKMercenRecruitTenItem hkmercenRecruitTenItem in this.items)
        {
            this.itemListPostion.Add(hkmercenRecruitTenItem.transform.localPosition);
        }
    }

    /// <summary>
    /// Only `btnAgain` triggers a re-recruit. Closing is blocked only if the manager actually sent
    /// a request.
    /// </summary>
    private void OnBtnClick()
    {
        UIButton current = UIButton.current;
        if (current == this.btnAgain && HKSingletonMonoBehaviour<HKMercenRecruitManager>.GetInstance().AgainRecruit(this.btnAgain))
        {
            this.JudgeRequest();
        }
    }

    private void JudgeRequest()
    {
        this.judgeRequestVal++;
        this.handle(this.judgeRequestVal);
        this.sprite_Close.GetComponent<BoxCollider2D>().enabled = false;
    }

    /// <summary>
    /// Same counter check as in the single panel. The extra null check covers `sprite_Close` having
    /// been destroyed before the 5 s timer fires.
    /// </summary>
    private void handle(int _judgeRequestVal)
    {
        vp_Timer.In(5f, delegate()
        {
            if (_judgeRequestVal == this.judgeRequestVal && this.judgeRequestVal != this.judgeBackVal && this.sprite_Close != null)
            {
                this.sprite_Close.GetComponent<BoxCollider2D>().enabled = true;
            }
        }, null);
    }

    private void JudgeBack()
    {
        this.judgeBackVal = this.judgeRequestVal;
    }

    /// <summary>
    /// Expects the recruit window to exist, since its component is read without a null check on
    /// `window`.
    /// </summary>
    private void Close(GameObject _go)
    {
        base.gameObject.SetActive(false);
        GameObject window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MercenRecruitWindow, false);
        HKMercenRecruitWindow component = window.GetComponent<HKMercenRecruitWindow>();
        if (component != null && component.gameObject.activeInHierarchy)
        {
            component.CloseDetail();
        }
    }

    /// <summary>
    /// Stacks cards 0–4 on recorded slot 2 and cards 5–9 on slot 7, disables their scripts and
    /// shows them face-down. This needs at least 8 recorded positions.
    /// </summary>
    public void SetDefaultTenData()
    {
        this.btnAgain.gameObject.SetActive(true);
        this.defaultGO.SetActive(true);
        this.ChangeItemBoxCollider(false);
        int itemIndex = 0;
        int count = this.items.Count;
        while (itemIndex < count)
        {
            HKMercenRecruitTenItem hkmercenRecruitTenItem = this.items[itemIndex];
            if (itemIndex < 5)
            {
                hkmercenRecruitTenItem.transform.localPosition = this.itemListPostion[2];
            }
            else
            {
                hkmercenRecruitTenItem.transform.localPosition = this.itemListPostion[7];
            }
            // Disables the card script while it is stacked. `ShowDefault` is still called
            // directly.
            hkmercenRecruitTenItem.enabled = false;
            hkmercenRecruitTenItem.ShowDefault(true);
            itemIndex++;
        }
    }

    /// <summary>
    /// Toggles the close collider, every card collider and the again controls together.
    /// </summary>
    public void ChangeItemBoxCollider(bool isClick)
    {
        this.sprite_Close.gameObject.GetComponent<BoxCollider2D>().enabled = isClick;
        int i = 0;
        int count = this.items.Count;
        while (i < count)
        {
            this.items[i].GetComponent<BoxCollider2D>().enabled = isClick;
            i++;
        }
        this.ShowAgainObj(isClick);
    }

    /// <summary>
    /// Needs at least 10 cards and 10 results, because indices up to 9 are read on both lists
    /// without bounds checks.
    /// </summary>
    public void SetData(List<HKMercenAndItemModel> list)
    {
        this.AddItemListPostion();
        // Shuffles the results, so which card gets which result is random.
        List<HKMercenAndItemModel> _list = CommonTools.RandomSortList<HKMercenAndItemModel>(list);
        this.SetDefaultTenData();
        base.gameObject.SetActive(true);
        HKAudio.Play("Sound_UI_MercenSLC_01", 1f);
        // Cards 2 and 7 are not tweened: the stack point is their own slot, so they are already
        // home.
        float intervalTime = 0.5f;
        float delayTime = 0f;
        delayTime += intervalTime;
        // All eight fan-out tweens start at once when called. The delay values passed here do not
        // postpone them.
        this.SetItemDataShowDefault(delayTime, this.items[1], 1);
        this.SetItemDataShowDefault(delayTime, this.items[3], 3);
        this.SetItemDataShowDefault(delayTime, this.items[6], 6);
        this.SetItemDataShowDefault(delayTime, this.items[8], 8);
        delayTime += intervalTime;
        this.SetItemDataShowDefault(delayTime, this.items[0], 0);
        this.SetItemDataShowDefault(delayTime, this.items[4], 4);
        this.SetItemDataShowDefault(delayTime, this.items[5], 5);
        this.SetItemDataShowDefault(delayTime, this.items[9], 9);
        // `intervalTime` and `delayTime` are captured locals, so the reassignments inside this
        // timer change the same variables. The reveal starts at 1.5 s.
        vp_Timer.In(1.5f, delegate()
        {
            this.defaultGO.SetActive(false);
            intervalTime = 0.3f;
            delayTime = 0f;
            // Reveal waves run from the centre outward: cards 2 and 7 at 0 s, cards 1, 3, 6 and 8
            // at 0.3 s, and cards 0, 4, 5 and 9 at 0.6 s.
            this.SetItemData(delayTime, this.items[2], _list[2], false);
            this.SetItemData(delayTime, this.items[7], _list[7], false);
            delayTime += intervalTime;
            this.SetItemData(delayTime, this.items[1], _list[1], false);
            this.SetItemData(delayTime, this.items[3], _list[3], false);
            this.SetItemData(delayTime, this.items[6], _list[6], false);
            this.SetItemData(delayTime, this.items[8], _list[8], false);
            delayTime += intervalTime;
            this.SetItemData(delayTime, this.items[0], _list[0], false);
            this.SetItemData(delayTime, this.items[4], _list[4], false);
            this.SetItemData(delayTime, this.items[5], _list[5], false);
            // Only the last card restores input, about 1.5 + 0.6 + 1 = 3.1 s after `SetData`.
            this.SetItemData(delayTime, this.items[9], _list[9], true);
        }, null);
    }

    /// <summary>
    /// Restarts the card's tween from its current, stacked position to its recorded slot.
    /// `ResetToBeginning` makes it replay on every call.
    /// </summary>
    private void SetItemDataShowDefault(float delayTime, HKMercenRecruitTenItem _item, int _index)
    {
        TweenPosition component = _item.GetComponent<TweenPosition>();
        component.from = _item.transform.localPosition;
        component.to = this.itemListPostion[_index];
        component.enabled = true;
        component.ResetToBeginning();
    }

    /// <summary>
    /// Fills the card after `delayTime`. When `showBackBtn` is set, colliders and the again
    /// controls are re-enabled 1 s after that.
    /// </summary>
    private void SetItemData(float delayTime, HKMercenRecruitTenItem _item, HKMercenAndItemModel _data, bool showBackBtn = false)
    {
        vp_Timer.In(delayTime, delegate()
        {
            _item.SetData(_data);
            if (showBackBtn)
            {
                vp_Timer.In(1f, delegate()
                {
                    this.ChangeItemBoxCollider(true);
                }, null);
            }
        }, null);
    }

    /// <summary>
    /// Forwards the clicked card's component to the subscriber, if there is one.
    /// </summary>
    private void OnItemClick(GameObject go)
    {
        if (this.OnTenItemClick != null)
        {
            this.OnTenItemClick(go.GetComponent<HKMercenRecruitTenItem>());
        }
    }

    /// <summary>
    /// Applies the particle toggle to every card.
    /// </summary>
    public void ShowItemParticle(bool b)
    {
        for (int i = 0; i < this.items.Count; i++)
        {
            this.items[i].ShowItemParticle(b);
        }
    }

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
    /// A cost of 0 hides the label, and the icon is set only when a cost is shown.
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

    public List<HKMercenRecruitTenItem> items;

    public UISprite sprite_Close;

    public GameObject defaultGO;

    public GameObject againObj;

    public UIButton btnAgain;

    public UILabel labelAgainCoin;

    public UISprite spriteAgainCoin;

    public int judgeRequestVal = 1;

    public int judgeBackVal = 1;

    public HKMercenRecruitTenDetail.OnTenItemClickDelegate OnTenItemClick;

    /// <summary>
    /// Home position of each card by index, filled once by `AddItemListPostion`.
    /// </summary>
    private List<Vector3> itemListPostion = new List<Vector3>();

    public delegate void OnTenItemClickDelegate(HKMercenRecruitTenItem _item);
}
