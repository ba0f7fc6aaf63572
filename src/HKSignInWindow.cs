/*
 * Runs the monthly sign-in window, which has a grid of daily reward items and a progress bar with
 * phase reward chests placed along it. SetData rebuilds the grid from the sign-in data manager's
 * day dictionary, marks today's cell and calls SetPhaseData. SetPhaseData positions each chest by
 * its day and chooses its look: opened, claimable or locked. ChangeSigninItemState is the refresh
 * entry point after a sign-in or chest claim. OnItemClick and OnChestClick either request a
 * sign-in with a model id or show reward details. The emission flag is shared state: it blocks
 * chest clicks while the opening effect plays.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;


public class HKSignInWindow : HKUIWindowBase
{
    public UIButton closeBtn;
    public GameObject closeMask;
    public UISlider signinProgress;
    public UILabel endTimeLabel;
    public UILabel phaseLabel;
    public List<UISprite> phaseRewardList;
    public List<ParticleSystem> backgroundParList;
    public List<ParticleSystem> activeParList;

    public List<UISprite> markList;
    public List<UILabel> labelList;
    public UIGrid item_grid;
    public List<HKSignInItem> cacheList;
    public GameObject signinItemPrefab;
    public Dictionary<int, HKItemDataL> rewardDict;
    public UISprite currDaySp;
    public Transform right;
    public UISlider sliderBar;
    public HKSignInMoreRewardUI moreRewardUI;
    public ParticleSystem par;
    public ParticleSystem signinPar;
    public bool emission=false;
    void Awake()
    {
        EventDelegate.Add(closeBtn.onClick, OnClose);
        UIEventListener.Get(closeMask).onClick += OnCloseMaskClick;

        // phaseRewardList, activeParList and backgroundParList are matched by index, as are
        // markList and labelList in SetPhaseData. Those lists must therefore be at least as long
        // as phaseRewardList.
        for (int i = 0; i < phaseRewardList.Count; i++)
        {
            UIEventListener.Get(phaseRewardList[i].gameObject).onClick += OnChestClick;
            activeParList[i].gameObject.SetActive(false);
            backgroundParList[i].gameObject.SetActive(false);
        }
    }

    public override void OnOpen()
    {
        base.OnOpen();
        // The JoyPanel ban added here is removed again in both OnClose and OnCloseMaskClick.
        HKSingletonMonoBehaviour<HKSignInDataManager>.GetInstance().WillShowLayer = false;
        SetData();
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddBanWindow(HKUIDefine.WindowType.JoyPanel);
    }

    public void ChangeSigninItemState(Table_SignInModel _model)
    {
        // Progress is signed days over the month's days. For example, 12 signed out of 30 gives
        // 0.4.
        signinProgress.value = (float)(HKSingletonMonoBehaviour<HKSignInDataManager>.GetInstance().signinDayList.Count) / (float)HKSingletonMonoBehaviour<HKSignInDataManager>.GetInstance().days;
        // Type 1 models are daily items: only the matching grid cell is refreshed and gets the
        // sign-in effect. Any other type is a phase chest, so the chests are redrawn with the
        // opening effect allowed.
        if (_model.type == 1)
        {
            for (int i = 0; i < cacheList.Count; i++)
            {
                HKSignInItem item = cacheList[i];
                if (item.data.signinModel.id == _model.id)
                {
                    item.SetData(item.data);
                    if (signinPar != null)
                    {
                        // The single shared effect is moved under the refreshed cell, so it plays
                        // on whichever day was just signed.
                        signinPar.transform.parent = item.transform;
                        signinPar.transform.localPosition = Vector3.zero;
                        signinPar.transform.localScale = Vector3.one;
                        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(signinPar, true);
                    }
                    break;
                }
            }
            SetPhaseData();
        }
        else
        {

            SetPhaseData(true);
        }
    }

    public void SetData()
    {
        // The today marker is moved out of the grid before the old items are destroyed. Otherwise
        // it would be destroyed along with the cell it was parented to.
        currDaySp.transform.parent = item_grid.transform.parent;
        currDaySp.gameObject.SetActive(false);

        if (cacheList != null)
        {
            while (cacheList.Count > 0)
            {
                HKSignInItem item = cacheList[0];
                cacheList.RemoveAt(0);
                // DestroyImmediate removes the children at once, so the Reposition call below lays
                // out only the new items.
                GameObject.DestroyImmediate(item.gameObject);
            }
        }

        Dictionary<int, HKSignInData> dic = HKSingletonMonoBehaviour<HKSignInDataManager>.GetInstance().SignInDayDict;
        int refDay = HKSingletonMonoBehaviour<HKSignInDataManager>.GetInstance().day;
        List<int> keys = dic.Keys.ToList();
        for (int i = 0; i < keys.Count; i++)
        {
            int key = keys[i];
            HKSignInData vo = dic[key];
            GameObject go = UnityEngine.Object.Instantiate(signinItemPrefab);
            // Each cell is named after its dictionary key.
            go.name = key.ToString();
            go.transform.parent = item_grid.transform;
            go.transform.localPosition = UnityEngine.Vector3.zero;
            go.transform.localScale = UnityEngine.Vector3.one;
            go.SetActive(true);
            HKSignInItem item = go.GetComponent<HKSignInItem>();
            // The click handler is attached to each new item. The old items and their handlers
            // were destroyed above.
            item.OnItemClick += OnItemClick;
            item.SetData(vo);
            cacheList.Add(item);
            if (vo.day == refDay)
            {
                currDaySp.gameObject.SetActive(true);
                currDaySp.transform.parent = go.transform;
                currDaySp.transform.localPosition = Vector3.zero;
                // The marker becomes a child of today's cell, drawn at double scale.
                currDaySp.transform.localScale = new Vector3(2.0f, 2.0f, 2.0f);
            }
        }
        item_grid.Reposition();
        // Shows 30 minus the current day. For example, day 12 shows 18.
        endTimeLabel.text = (30 - refDay).ToString();
        SetPhaseData();
        int refInt = 0;
        // The day-list slider lags three days behind today and stays at 0 through day 3. For
        // example, day 10 with 30 days gives refInt 7, and the delayed value is 7 / (30 - 5) =
        // 0.28.
        if (refDay > 3)
        {
            refInt = refDay - 3;
        }
        else
        {
            refInt = 0;
        }
        
        // Set after half a second instead of at once, giving the new grid items time to lay out
        // first.
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(0.5f, () =>
        {
            sliderBar.value = (float)refInt / ((float)HKSingletonMonoBehaviour<HKSignInDataManager>.GetInstance().days - 5);
        });
    }

    public void SetPhaseData(bool _showEffect = false)
    {
        float days = (float)HKSingletonMonoBehaviour<HKSignInDataManager>.GetInstance().days;
        signinProgress.value = (float)HKSingletonMonoBehaviour<HKSignInDataManager>.GetInstance().signinDayList.Count / days;
        int currDay = HKSingletonMonoBehaviour<HKSignInDataManager>.GetInstance().signinDayList.Count;
        List<int> rewards = HKSingletonMonoBehaviour<HKSignInDataManager>.GetInstance().SigninRewardList;
        // Phase models for the month, matched to chest slots by index. Slots beyond the list keep
        // whatever state they already had.
        List<Table_SignInModel> list = HKSingletonMonoBehaviour<HKSigninManager>.GetInstance().GetPhaseData(HKSingletonMonoBehaviour<HKSignInDataManager>.GetInstance().month);
        int reDay = HKSingletonMonoBehaviour<HKSignInDataManager>.GetInstance().day;
        for (int i = 0; i < phaseRewardList.Count; i++)
        {
            UISprite chest = phaseRewardList[i];
            UISprite mark = markList[i];
            UILabel lb = labelList[i];
            if (i < list.Count)
            {
                Table_SignInModel model = list[i];
                lb.text = model.day + "天";
                chest.gameObject.SetActive(true);
                lb.gameObject.SetActive(true);
                mark.gameObject.SetActive(true);
                // The chest's x position is its day's share of the bar background width. For
                // example, day 7 of 30 on a 600-wide bar gives offset 140.
                float percent = (float)model.day / (float)days;
                float offset = (float)(signinProgress.backgroundWidget.width) * percent;
                chest.transform.parent.transform.localPosition = new Vector3(offset, chest.transform.parent.transform.localPosition.y, 0);
                mark.transform.localPosition = new Vector3(offset, mark.transform.localPosition.y, 0);
                lb.transform.localPosition = new Vector3(offset, lb.transform.localPosition.y, 0);
                // A claimed chest stops animating, uses the opened sprite and turns off its
                // particles.
                if (HKSingletonMonoBehaviour<HKSignInDataManager>.GetInstance().SigninRewardList.Contains(model.id))
                {
                    chest.GetComponent<Animation>().Stop();
                    // The opening effect plays only when the caller asks for it and the chest was
                    // still closed. This keeps chests that were opened earlier from replaying it.
                    if (_showEffect && chest.spriteName!= "Icon_Chest_Golden01_Open")
                    {
                        // emission stays true for 1.8 seconds so OnChestClick ignores taps while
                        // the effect plays. OnClose also clears it.
                        emission = true;
                        par.transform.parent = chest.transform;
                        par.transform.localPosition = new Vector3(12, 0, 0);
                        // Played once with false and then with true; the same pair of calls is
                        // used for the effect on each fresh opening.
                        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(par, false);
                        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(par, true);

                        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1.8f, () =>
                        {
                            emission = false;
                        });
                    }
                    chest.spriteName = "Icon_Chest_Golden01_Open";
                    activeParList[i].gameObject.SetActive(false);
                    backgroundParList[i].gameObject.SetActive(false);
                }
                else
                {
                    chest.spriteName = "Icon_Chest_Golden01";
                    // currDay here is the number of signed days, not the calendar day. An
                    // unclaimed chest whose day is beyond that count is locked and still.
                    // Otherwise it animates with particles to show it can be claimed.
                    if (model.day > currDay)
                    {
                        chest.GetComponent<Animation>().Stop();
                        activeParList[i].gameObject.SetActive(false);
                        backgroundParList[i].gameObject.SetActive(false);
                    }
                    else
                    {
                        chest.GetComponent<Animation>().Play();
                        activeParList[i].gameObject.SetActive(true);
                        backgroundParList[i].gameObject.SetActive(true);
                    }
                }
            }
        }
    }

    void OnItemClick(HKSignInItem _item)
    { 
        HKDebug.LogBlue("ItemClick"+_item.data.day,"HKDEBUG");

        // Only today's cell can trigger a sign-in, and only if today is not yet in signinDayList.
        // The model id is sent as a short.
        if (_item.data.day == HKSingletonMonoBehaviour<HKSignInDataManager>.GetInstance().day)//今天的签到物品
        {
            if (HKSingletonMonoBehaviour<HKSignInDataManager>.GetInstance().signinDayList.IndexOf(_item.data.day)==-1)//未签到
            {
                HKRequestManager.getInstance().reqDoSign((short)_item.data.signinModel.id);
            }
            else
            {
                Dictionary<int, int> dic = _item.data.signinModel.RewardItemList;
                // Already signed: rewards are shown as with any other day. Nothing happens with no
                // reward, one reward opens the item info window, and several open the multi-reward
                // panel.
                if (dic.Count == 0)
                {
                    return;
                }
                else if (dic.Count == 1)
                {
                    int id = dic.Keys.ToList()[0];
                    GameObject window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.ItemInfomationWindow, false);
                    HKUIItemInfomationWindow _script = window.GetComponent<HKUIItemInfomationWindow>();
                    _script.Init(id);
                    return;
                }
                else
                {
                    moreRewardUI.SetData(_item.data.signinModel);
                    return;
                }
            }
        }
        else
        {
            // Cells for any day other than today only preview their rewards, using the same
            // 0/1/many choice.
            Dictionary<int, int> dic = _item.data.signinModel.RewardItemList;
            if (dic.Count == 0)
            {
                return;
            }
            else if (dic.Count == 1)
            {
                int id = dic.Keys.ToList()[0];
                GameObject window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.ItemInfomationWindow, false);
                HKUIItemInfomationWindow _script = window.GetComponent<HKUIItemInfomationWindow>();
                _script.Init(id);

                return;
            }
            else
            {
                moreRewardUI.SetData(_item.data.signinModel);
                return;
            }
        }
    }

    void OnChestClick(GameObject go)
    {
        if (emission)
            return;

        List<Table_SignInModel> signInModels = HKSingletonMonoBehaviour<HKSigninManager>.GetInstance().GetPhaseData(HKSingletonMonoBehaviour<HKSignInDataManager>.GetInstance().month);
        // The tapped sprite's position in phaseRewardList picks the phase model at the same index.
        // A sprite not in the list is ignored.
        int index = phaseRewardList.IndexOf(go.GetComponent<UISprite>());
        if (index != -1)
        {
            Table_SignInModel model = signInModels[index];
            if (!HKSingletonMonoBehaviour<HKSignInDataManager>.GetInstance().SigninRewardList.Contains(model.id))
            {
                // An unclaimed chest whose day is beyond the signed-day count only shows its
                // rewards. Once enough days are signed, the tap sends reqDoSign with the chest's
                // model id, the same request used for daily sign-in.
                if (HKSingletonMonoBehaviour<HKSignInDataManager>.GetInstance().signinDayList.Count < model.day)
                    moreRewardUI.SetData(model);
                else
                    HKRequestManager.getInstance().reqDoSign((short)model.id);
            }
            else
            {
                // Chests already claimed just show their rewards again.
                moreRewardUI.SetData(model);
                HKDebug.Log("签到奖励已经领取过_" + model.id, "g", "HKDEBUG");
            }
        }
    }

    public override void OnClose()
    {
        base.OnClose();
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.JoyPanel);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.SignInWindow, true);
        // Clears the emission lock so a delayed reset is not needed before the window is reopened.
        emission = false;
        HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().ShowRecommendWin(HKUIDefine.WindowType.SignInWindow);
    }

    /// <summary>
    /// Closing through the mask removes the ban and closes the window, but does not run OnClose's
    /// emission reset or the recommendation call.
    /// </summary>
    void OnCloseMaskClick(GameObject go)
    {
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.JoyPanel);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.SignInWindow, true);
    }
}
