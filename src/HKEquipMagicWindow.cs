/*
 * Runs the refine screen for one equipment's magic attributes. SetData fills the rows from the
 * equipment, the start button sends a refine request for the unlocked rows, and the reply routed
 * to RefinerlyItemDataBack shows the rolled values as a preview. previewMagicElements holds, for
 * each filled attribute slot, a copy of its property and its lock flag, and SetMagicAttr rebuilds
 * it before every preview. waitingSave marks a rolled preview that has not yet been saved or
 * discarded; it gates the save button and makes the back button ask before closing.
 * UpdateMaterialItemNum and OnLockStateChange recompute the material counts and lock cost whenever
 * items or locks change.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HKEquipMagicWindow : HKUIWindowBase, HKGuideCommpant
{
    public UIButton backBtn;
    public List<HKMagicElement> magicElementList;
    public UIButton startBtn;
    public UIButton saveBtn;
    public UILabel equipLabel;
    public UILabel tipLabel;
    public HKMaterialItem targetEquip;
    public ParticleSystem intoPar;
    public UISprite unknownIcoSp;
    public UILabel lock_expendLabel;
    public UILabel refine_expendLabel;
    public HKItemDataL equipData;
    /// <summary>
    /// lockItemNum and refineItemNum are inventory counts refreshed by UpdateMaterialItemNum.
    /// need_lockItemNum is the lock cost that OnLockStateChange derives from the number of locked
    /// rows.
    /// </summary>
    int lockItemNum;
    int need_lockItemNum;
    int refineItemNum;
    /// <summary>
    /// Set when a refine result arrives, and cleared when the save reply arrives or the window
    /// closes. While it is false the save button does nothing and the back button closes without
    /// asking.
    /// </summary>
    bool waitingSave = false;
    List<BoxCollider2D> showSourceBtn;

    /// <summary>
    /// OnLockStateChange and SetMagicAttrPreview pair entry i of this list with
    /// magicElementList[i].
    /// </summary>
    public List<HKMagicElementPreviewInfo> previewMagicElements = new List<HKMagicElementPreviewInfo>();

    public HKEquipMagicWindow()
    {

    }

    void Awake()
    {
        // All three buttons share OnBtnClick, which tells them apart through UIButton.current.
        EventDelegate.Add(startBtn.onClick, OnBtnClick);
        EventDelegate.Add(saveBtn.onClick, OnBtnClick);
        EventDelegate.Add(backBtn.onClick, OnBtnClick);
        for (int i = 0; i < this.magicElementList.Count; i++)
        {
            // Every row's lock toggle reports here, so the lock cost label follows the number of
            // locked rows.
            this.magicElementList[i].onLockStateChange += OnLockStateChange;
        }
        this.unknownIcoSp.gameObject.SetActive(true);

        // The tip prints sophisticate_percentage as a percent, so 0.5 shows as 50.
        this.tipLabel.text = string.Format("提示：洗练此装备消耗的所有洗练石，在此装备强化吞噬时，会{0}%返还,请放心洗练。", HKGameParam.sophisticate_percentage * 100f);
    }

    /// <summary>
    /// 更新强化道具数量
    /// </summary>
    public void UpdateMaterialItemNum()
    {
        // Item 9564 is the one compared against the equipment's sophisticate_cost. The label turns
        // red when the owned count is below that cost, e.g. 2 / 5.
        this.refineItemNum = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(9564);
        int need = this.equipData.itemModel.sophisticate_cost;
        this.refine_expendLabel.text = (need > this.refineItemNum ? "[ff0000]" : "[77e8ef]") + this.refineItemNum + " / " + need + "[-]";
        // Item 9565 is the one compared against the lock cost. OnLockStateChange then rewrites the
        // lock label against the current cost.
        this.lockItemNum = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(9565);
        this.OnLockStateChange(null);
    }

    /// <summary>
    /// Handles the reply to both the refine request and the save request, and tells them apart by
    /// argument count.
    /// </summary>
    public void RefinerlyItemDataBack(jaldatec.events.BaseEvent _baseEvent)
    {
        UpdateMaterialItemNum();
        // The start button was hidden while the request was pending, and either reply brings it
        // back.
        this.startBtn.gameObject.SetActive(true);
        this.OnLockStateChange(null);
        var args = _baseEvent.args;

        if (args.Length == 1)//只有一个参数，表示保存或取消成功了
        {
            // Clearing the pending flag lets the back button close without the unsaved prompt.
            this.waitingSave = false;
            HKSingletonMonoBehaviour<HKWaittingWindowTools>.GetInstance().closeWaittingWindow();
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("洗练属性已被替换保存", false);
            this.saveBtn.gameObject.SetActive(false);
        }
        else if (args.Length >= 3)//否则表示重新洗练了
        {
            HKSingletonMonoBehaviour<HKWaittingWindowTools>.GetInstance().closeWaittingWindow();
            this.waitingSave = true;
              // SetMagicAttr first rebuilds the previews as copies of the equipment's current
              // values. Rows absent from the reply therefore keep the current value, and the lock
              // flags come from the toggles.
              this.SetMagicAttr();
            this.saveBtn.gameObject.SetActive(true);
            int compareFlag = (int)args[0];//1-当前的洗练属性比保存的属性低;2-当前的洗练属性比保存的属性高
            int extraFlag = (int)args[2];
            var newProList = (Dictionary<int, HKProperty>)args[1];

            // Reply keys are row indices. A key at or beyond the preview count is dropped, e.g.
            // key 3 when there are three previews.
            foreach (var item in newProList)
            {
                int key = item.Key;
                if (previewMagicElements != null && previewMagicElements.Count>key)
                {
                    this.previewMagicElements[key].elementProperpty = item.Value;
                }
            }
            // Runs after the overwrite so that the rows show the rolled values.
            this.SetMagicAttrPreview();
        }
    }

    /// <summary>
    /// Acts only when there is exactly one argument. It reloads the window from the changed
    /// equipment and passes false, so the lock toggles are kept.
    /// </summary>
    public void EquipChange(jaldatec.events.BaseEvent _baseEvent)
    {
        var args = _baseEvent.args;
        if (args.Length == 1)
        {
            this.SetData(args[0] as HKItemDataL, false);
        }
    }

    // Use this for initialization
    void Start()
    {
        // Registers with the guide manager, keyed by this class's full type name.
        HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().Register(this, this.gameObject, this.GetType().FullName);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void OnOpen()
    {
        base.OnOpen();
        HKDebug.Log("OnOpen equipData:" + this.equipData);

    }

    void OnBtnClick()
    {
        UIButton btn = UIButton.current;
        if (btn == startBtn)
        {
           


            if (this.previewMagicElements.Count<=0)//没有洗练属性，不能进行强化
            {
                HKDebug.Log("没有魔法属性，不能进行炼化");
                return;
            }
            // The lock items are checked before the refine items. The first shortfall shows a
            // not-enough message with that item's localized name and stops.
            if (this.lockItemNum < this.need_lockItemNum)
            {
                var itemModel = HKSingletonMonoBehaviour< HKItemDataManager>.GetInstance().GetItemDataById(9565);
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("{0}数量不足", itemModel.name_i18n),false);
                return;
            }
            if (this.refineItemNum < this.equipData.itemModel.sophisticate_cost)
            {
                var itemModel = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(9564);
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("{0}数量不足", itemModel.name_i18n),false);
                return;
            }

            //只有没有锁定的属性，才参与洗练
            List<int> IgnorePropertyTypes = new List<int>();
            for(int i=0;i< previewMagicElements.Count; i++)
            {
                HKMagicElementPreviewInfo magic = previewMagicElements[i];
                if(magic == null)
                {
                    continue;
                }

                if(magic.isLock == false)
                {
                    IgnorePropertyTypes.Add(i);
                }
            }


            // When every row is locked, the click is dropped without a message.
            if(IgnorePropertyTypes.Count == 0)
            {
                return;
            }


            // The start button stays hidden and the waiting window stays open until
            // RefinerlyItemDataBack receives the reply.
            this.startBtn.gameObject.SetActive(false);
            HKSingletonMonoBehaviour<HKWaittingWindowTools>.GetInstance().openWaittingWindow();
            HKRequestManager.getInstance().RefinerlyItemData(this.targetEquip.data.itemid, IgnorePropertyTypes);
        }
        else if (btn == saveBtn)
        {
            // Saving only works while a rolled preview is pending.
            if (!this.waitingSave)
            {
                return;
            }
            this.SaveMagicAttr();
        }
        else if (btn == this.backBtn)
        {
            if (this.waitingSave)
            {
                // The dialog reports the player's choice to ExitConfirm.
                HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openCommonDialogWindow(this.ExitConfirm, "洗练属性未保存，是否马上退出？", null, "取   消", "确   认");
            }
            else
            {
                this.OnWinClose();
            }
        }
    }
    //炼化属性的锁定状态改变
    void OnLockStateChange(HKMagicElement _element)
    {
        // Copies each toggle's state into the matching preview and counts the locked rows. Rows
        // without a preview are ignored. _element is not read, so passing null simply recomputes.
        int lockCnt = 0;
        for (int i = 0; i < this.magicElementList.Count; i++)
        {
             if(previewMagicElements.Count> i)
            {
                previewMagicElements[i].isLock = this.magicElementList[i].GetLockState();
                if (previewMagicElements[i].isLock)
                {
                    lockCnt += 1;
                }
            }
        }
        // The lock cost grows with the count: 1, 2 and 3 locked rows need 1, 3 and 6 lock items.
        // Any other count, zero included, costs nothing.
        this.need_lockItemNum = 0;
        if (lockCnt == 1)
        {
            this.need_lockItemNum = 1;
        }
        else if (lockCnt == 2)
        {
            this.need_lockItemNum = 3;
        }
        else if (lockCnt == 3)
        {
            this.need_lockItemNum = 6;
        }
        // Shows red when the owned count is below the cost, e.g. 2 / 3 with two rows locked.
        this.lock_expendLabel.text = (this.need_lockItemNum > this.lockItemNum ? "[ff0000]" : "[77e8ef]") + this.lockItemNum + " / " + this.need_lockItemNum + "[-]";
    }

    /// <summary>
    /// Hides the save button and blocks input with the waiting window. The reply comes back to
    /// RefinerlyItemDataBack with a single argument.
    /// </summary>
    void SaveMagicAttr()
    {
        this.saveBtn.gameObject.SetActive(false);
        HKSingletonMonoBehaviour<HKWaittingWindowTools>.GetInstance().openWaittingWindow();
        HKRequestManager.getInstance().RefinerlyItemSave(this.targetEquip.data.itemid, true);
    }

    /// <summary>
    /// Any other choice leaves the window open with the preview still pending.
    /// </summary>
    public void ExitConfirm(bool isOk, object param)
    {
        if (isOk)
        {
            // Sends the discard request before closing.
            this.GiveUpMagicAttr();
            this.OnWinClose();
        }
    }

    /// <summary>
    /// Clears the pending flag and the equipment reference, closes the window, and hides every row;
    /// SetMagicAttr shows the rows again on the next SetData.
    /// </summary>
    void OnWinClose()
    {
        this.waitingSave = false;
        this.equipData = null;
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.EquipMagicWindow, true);
        for (int i = 0; i < this.magicElementList.Count; i++)
        {
            this.magicElementList[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Asks the server to discard the rolled values, using the same call as saving but with false.
    /// </summary>
    void GiveUpMagicAttr()
    {
        HKRequestManager.getInstance().RefinerlyItemSave(this.targetEquip.data.itemid, false);
    }
    //显示当前状态数据(属性不参与洗练)
    public void SetData(HKItemDataL _equip, bool _resetLockState = true)
    {
        // Closes any waiting window that a pending request left open.
        HKSingletonMonoBehaviour<HKWaittingWindowTools>.GetInstance().closeWaittingWindow();
        this.equipData = _equip;
        this.equipLabel.color = HKItemDefine.getGradeFontColor(equipData.grade);
        this.equipLabel.text = equipData.itemModel.name_i18n;
        this.targetEquip.SetData(this.equipData);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(this.intoPar, false);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(this.intoPar, true);
        this.startBtn.gameObject.SetActive(true);
        this.saveBtn.gameObject.SetActive(false);
        // With _resetLockState false the toggles keep their values, so the rebuilt previews pick
        // up the old locks.
        for (int i = 0; i < this.magicElementList.Count; i++)
        {
            if (_resetLockState)
            {
                this.magicElementList[i].Reset();
            }
            // equipLevel is set before SetMagicAttr because SetMagic colors each value by this
            // level.
            this.magicElementList[i].equipLevel = this.equipData.itemModel.grade_limit;
        }
        this.SetMagicAttr();
        this.unknownIcoSp.gameObject.SetActive(true);
        // Runs last so the lock cost is computed from the previews that SetMagicAttr just built.
        this.UpdateMaterialItemNum();
    }
    //设置装备的魔法属性
    public void SetMagicAttr()
    {
        // Row i shows equipment slot i. A missing or null slot hides its row and adds no preview,
        // so the list holds one entry per filled slot.
        previewMagicElements.Clear();

        for (int i = 0; i < this.magicElementList.Count; i++)
        {
            HKMagicElement element = this.magicElementList[i];
            if (this.equipData.magicElementList.Count > i && this.equipData.magicElementList[i] != null)
            {
                HKProperty pro = this.equipData.magicElementList[i];
                element.gameObject.SetActive(true);
                element.SetMagic(pro);

                // The preview gets its own HKProperty with the four value fields copied, so
                // changes to the preview leave the equipment's property object alone.
                var pre = new HKMagicElementPreviewInfo()
                {
                    elementProperpty = new HKProperty()
                    {
                        propertyKey = pro.propertyKey,
                        int_value = pro.int_value,
                        float_value = pro.float_value,
                        long_value = pro.long_value
                    },
                    isLock = element.GetLockState()
                };
                previewMagicElements.Add(pre);
            }
            else
            {
                element.gameObject.SetActive(false);
            }
        }
       
    }
    //设置更加理想的属性预览
    public void SetMagicAttrPreview()
    {
        // Hides the unknown-result icon that SetData shows until the first roll arrives.
        this.unknownIcoSp.gameObject.SetActive(false);
        for (int i = 0; i < this.previewMagicElements.Count; i++)
        {
            // SetPreviewMagic also writes each preview's lock flag back to row i's toggle.
            HKMagicElement element = this.magicElementList[i];
            var previewData = this.previewMagicElements[i];
            element.SetPreviewMagic(previewData);
        }

    }
    #region HKGuideCommpant 成员
    public void GuideProgress(HKGuideBaseData _baseData)
    {

    }

    public void GuideClear()
    {
    }
    #endregion
}
