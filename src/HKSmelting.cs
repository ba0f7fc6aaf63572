/*
 * Runs the smelting panel. Equipment picked into the forge manager's materialList is dropped into
 * slots one by one. Each item's smeltingItemList is added up into counts for two fixed result
 * materials, and the start button appears when either count is non-zero. Starting sends the picked
 * positions in a request and empties the list. When Refresh later sees one of the two result items
 * change, the slots break apart, light dots move along Bezier paths frame by frame in Update, and
 * timers clear the panel. Init must run first because it creates the breathe effects and result
 * data that the other methods use.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HKSmelting : MonoBehaviour
{
    // 父级
    HKForgeWindow baseParent;

    // 材料按钮
    public List<HKMaterialItem> equipItemList;
    /// <summary>
    /// The two result slots; Init gives them item records whose num is rewritten by
    /// RefreshResultMaterial.
    /// </summary>
    public HKMaterialItem material1;
    public HKMaterialItem material2;

    /// <summary>
    /// All three buttons route to OnBtnClick, which tells them apart by UIButton.current.
    /// </summary>
    public UIButton closeBtn;
    public UIButton startBtn;
    public UIButton autoFillBtn;

    // 成功 路径上的点
    public UISprite pointSp1;
    /// <summary>
    /// pointSp1 and pointSp2 give the two inner control points of every dot path; their positions
    /// are read when ShowSucceedEffect runs.
    /// </summary>
    public UISprite pointSp2;

    /// <summary>
    /// Indexed by slot like equipItemList; DelayMaterialInto plays one entry per filled slot.
    /// </summary>
    public List<ParticleSystem> equipIntoList;

    /// <summary>
    /// These lists are indexed by slot in ClearData, so each must be at least as long as
    /// equipItemList.
    /// </summary>
    public List<ParticleSystem> dotParList;
    public List<ParticleSystem> dotParList2;
    public List<ParticleSystem> equipDestroyParList;
    /// <summary>
    /// Bursts on the result slots when the dots arrive.
    /// </summary>
    public ParticleSystem materialPar1;
    public ParticleSystem materialPar2;

    /// <summary>
    /// Added to the result slots in Init and restarted by every RefreshResultMaterial.
    /// </summary>
    HKBreatheEffect breathEffect1;
    HKBreatheEffect breathEffect2;

    // 播放光点特效的延时
    public float delayShowDot = 1;
    // 显示光点的时常
    public float dotDuration = 0.5f;
    /// <summary>
    /// showPar is true from ShowSucceedEffect until Refresh's last timer, and blocks closing and a
    /// second Refresh; showDotPar is true only between delayShowDot and delayShowDot + dotDuration
    /// and lets Update move the dots.
    /// </summary>
    bool showPar;
    bool showDotPar;

    /// <summary>
    /// Equipment shown in the slots, loaded in SetMaterialEquip; OnEquipItemClick removes entries
    /// and RefreshResultMaterial sums over it.
    /// </summary>
    List<HKItemDataL> materialDataList = new List<HKItemDataL>();

    bool isInit;

    float previewDelayTime;
    float setMaterialTime;
    // 光点的路径
    Dictionary<int, List<Vector3>> dotPathDict = new Dictionary<int, List<Vector3>>();
    /// <summary>
    /// Paths toward material2, keyed by slot index; dotIndexList and dotIndexList2 hold the keys
    /// still moving, in matching order.
    /// </summary>
    Dictionary<int, List<Vector3>> dotPathDict2 = new Dictionary<int, List<Vector3>>();
    List<int> dotIndexList = new List<int>();
    List<int> dotIndexList2 = new List<int>();

    /// <summary>
    /// Each frame while dots fly, every dot takes the next point of its path, so a path of n points
    /// lasts n frames.
    /// </summary>
    void Update()
    {
        if (showDotPar && dotIndexList.Count > 0)
        {
            for (int index = 0; index < dotIndexList.Count; index++)
            {
                List<Vector3> path = dotPathDict[dotIndexList[index]];
                List<Vector3> path2 = dotPathDict2[dotIndexList2[index]];
                // An empty path ends both dots of that entry and drops its keys and paths.
                if (path.Count == 0)
                {
                    HKUIManager.GetInstance().PlayUIEffect(dotParList2[index], false);
                    dotPathDict2.Remove(dotIndexList2[index]);
                    dotIndexList2.RemoveAt(index);

                    HKUIManager.GetInstance().PlayUIEffect(dotParList[index], false);
                    dotPathDict.Remove(dotIndexList[index]);
                    dotIndexList.RemoveAt(index);
                    // RemoveAt shifted the next entry into this position, so the loop steps back
                    // to visit it.
                    index--;
                }
                else
                {
                    // Consuming the head point keeps the next frame's target at path[0].
                    dotParList[index].transform.localPosition = path[0];
                    path.RemoveAt(0);
                    dotParList2[index].transform.localPosition = path2[0];
                    path2.RemoveAt(0);
                }
            }
        }
    }

    // 初始化
    public void Init(HKForgeWindow _baseParent)
    {
        // Guards against adding the breathe components and button handlers a second time.
        if (isInit)
        {
            return;
        }
        this.isInit = true;
        baseParent = _baseParent;
        if (breathEffect1 == null)
        {
            breathEffect1 = material1.gameObject.AddComponent<HKBreatheEffect>();
        }
        if (breathEffect2 == null)
        {
            breathEffect2 = material2.gameObject.AddComponent<HKBreatheEffect>();
        }

        // Builds a fresh record for the first result slot from a fixed item id, copying the id,
        // model and grade; num starts unset and is filled by RefreshResultMaterial.
        HKItemDataBase itemData = HKItemDataManager.GetInstance().GetItemDataById(9450);
        HKItemDataL l = new HKItemDataL();
        l.itemModelId = itemData.id;
        l.itemModel = itemData;
        material1.data = l;
        l.grade = (byte)l.itemModel.grade;

        // Same setup for the second result slot with its own fixed id.
        itemData = HKItemDataManager.GetInstance().GetItemDataById(9449);
        l = new HKItemDataL();
        l.itemModelId = itemData.id;
        l.itemModel = itemData;
        l.grade = (byte)l.itemModel.grade;
        material2.data = l;

        EventDelegate.Add(startBtn.onClick, OnBtnClick);
        EventDelegate.Add(closeBtn.onClick, OnBtnClick);
        EventDelegate.Add(autoFillBtn.onClick, OnBtnClick);
        material1.OnItemClick = OnMaterialItemClick;
        material2.OnItemClick = OnMaterialItemClick;
        // Leaves the slots empty and the effects hidden once wiring is done.
        ClearData();
    }

    /// <summary>
    /// 清空数据
    /// </summary>
    public void ClearData()
    {
        // Unselects and empties every slot so the items can be picked again.
        for (int index = 0; index < equipItemList.Count; index++)
        {
            if (equipItemList[index].data != null)
            {
                equipItemList[index].data.isSelected = false;
            }
            equipItemList[index].SetData(null);
        }
        startBtn.gameObject.SetActive(false);
        materialPar1.gameObject.SetActive(false);
        materialPar2.gameObject.SetActive(false);
        for (int index = 0; index < equipItemList.Count; index++)
        {
            equipItemList[index].SetData(null);
            // Removing before adding leaves one subscription per slot however often ClearData
            // runs.
            equipItemList[index].OnItemClick -= OnEquipItemClick;
            equipItemList[index].OnItemClick += OnEquipItemClick;
        }

        // 光点和炸开的特效
        for (int index = 0; index < equipItemList.Count; index++)
        {
            // Dots start hidden at their own slot's position, ready for ShowSucceedEffect.
            Transform tempTrans = equipItemList[index].transform;
            dotParList[index].transform.localPosition = tempTrans.localPosition;
            dotParList[index].gameObject.SetActive(false);
            dotParList2[index].transform.localPosition = tempTrans.localPosition;
            dotParList2[index].gameObject.SetActive(false);
            equipDestroyParList[index].gameObject.SetActive(false);
        }
        // Cancels pending DelayMaterialInto coroutines so no slot fills after the clear.
        StopAllCoroutines();
    }

    void OnBtnClick()
    {
        UIButton handle = UIButton.current;
        if (handle == startBtn)
        {
            // Starting needs at least one picked item and at least two free bag spaces.
            if (HKForgeDataManager.GetInstance().materialList.Count == 0)
            {
                HKMsgTipsTools.GetInstance().sendRoleMsg("请至少选择一件材料装备！");
                return;
            }

            if (HKRoleItemManager.GetInstance().GetSurplusNum() < 2)
            {
                HKMsgTipsTools.GetInstance().sendRoleMsg("背包空间不足，请先清理背包！");
                return;
            }

            // Hidden so the request cannot be sent twice before the next refresh.
            startBtn.gameObject.SetActive(false);
            List<short> indexList = new List<short>();
            for (int index = 0; index < materialDataList.Count; index++)
            {
                materialDataList[index].isSelected = false;
                indexList.Add(materialDataList[index].postion);
            }

            List<short> indexList2 = new List<short>();
            // Positions are copied out before the Clear below, so the request still carries them.
            List<HKItemDataL> list = HKForgeDataManager.GetInstance().materialList;
            for (int index = 0; index < list.Count; index++)
            {
                indexList2.Add(list[index].postion);
            }
            HKForgeDataManager.GetInstance().materialList.Clear();
            HKRequestManager.getInstance().ReqSmelting(indexList2);

            // 停止呼吸特效
            breathEffect1.StopEffect();
            breathEffect2.StopEffect();
        }
        else if (handle == closeBtn)
        {
            // Closing is ignored while the success effect runs.
            if (showPar)
            {
                return;
            }
            // 清空前一次选中的装备
            List<HKItemDataL> cacheItemList = HKForgeDataManager.GetInstance().materialList;
            for (int index = 0; index < cacheItemList.Count; index++)
            {
                cacheItemList[index].isSelected = false;
            }
            // Returns to the forge main view if the panel was opened from the forge, otherwise
            // reopens whichever window opened it.
            if (HKForgeWindow.ComeFrome == HKUIDefine.WindowType.ForgeWindow)
            {
                baseParent.ShowMainUI();
            }
            else
            {
                HKUIManager.GetInstance().closeAllWindow();
                HKUIManager.GetInstance().OpenWindow(HKForgeWindow.ComeFrome);
            }
        }
        else if (handle == autoFillBtn)
        {
            AutoFill();
        }
    }

    void AutoFill()
    {
        // Unselects and forgets the current picks before choosing new ones.
        List<HKItemDataL> cacheItemList = HKForgeDataManager.GetInstance().materialList;
        // 取消选中
        for (int index = 0; index < cacheItemList.Count; index++)
        {
            cacheItemList[index].isSelected = false;
        }
        cacheItemList.Clear();

        List<HKItemDataL> curItemList = new List<HKItemDataL>();
        cacheItemList = HKRoleItemManager.GetInstance().GetGrowupMaterials(curItemList);

        // The two messages separate an empty bag from a bag whose items did not match.
        if (cacheItemList == null || cacheItemList.Count == 0)
        {
            List<HKItemDataL> bagItemDataList = HKRoleItemManager.GetInstance().getInBagEquip();
            if (bagItemDataList == null || bagItemDataList.Count == 0)
            {
                HKMsgTipsTools.GetInstance().sendRoleMsg("背包中没有可作为强化材料的装备!");
            }
            else
            {
                HKMsgTipsTools.GetInstance().sendRoleMsg("没有符合筛选条件的装备，可手动添加更多高品质装备作为材料使用。");
            }
            return;
        }

        // sortType is static, so this order stays set for later sorts of HKItemDataL too.
        HKItemDataL.sortType = SortType.CapacityMaxToMin;
        cacheItemList.Sort();

        // Keeps only the last six after sorting; for example 9 items keep positions 3 to 8.
        if (cacheItemList.Count > 6)
        {
            cacheItemList = cacheItemList.GetRange(cacheItemList.Count - 6, 6);
        }

        List<HKItemDataL> changeList = new List<HKItemDataL>();
        // Pops from the end, so changeList is reversed: kept items a..f become f..a, each marked
        // selected.
        while (cacheItemList.Count > 0)
        {
            HKItemDataL data = cacheItemList[cacheItemList.Count - 1];
            cacheItemList.RemoveAt(cacheItemList.Count - 1);
            data.isSelected = true;
            changeList.Add(data);
        }
        HKForgeDataManager.GetInstance().materialList = changeList;
        // Stores the picks and broadcasts event 1065 with MaterialReadyBtn so listeners can react
        // to the new list.
        HKEventSystem.getInstance().broadcastEvent(1065, HKPackDefine.FunBtn.MaterialReadyBtn);
    }

    // 材料按钮点击
    void OnMaterialItemClick(HKMaterialItem _item)
    {
        // 打开材料信息框
        GameObject itemInfomationObj = HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.ItemInfomationWindow);
        // Shows item info for the result slot's model id.
        HKUIItemInfomationWindow itemInforMationUI = itemInfomationObj.GetComponent<HKUIItemInfomationWindow>();
        itemInforMationUI.Init(_item.data.itemModelId);
    }

    // 材料装备按钮点击
    void OnEquipItemClick(HKMaterialItem _item)
    {
        // An empty slot opens selection through event 1066 when the bag has equipment; a filled
        // slot is emptied instead.
        if (_item.data == null)
        {
            // 没有可添加的材料装备
            List<HKItemDataL> itemDataList = HKRoleItemManager.GetInstance().getInBagEquip();
            if (itemDataList == null || itemDataList.Count == 0)
            {
                HKMsgTipsTools.GetInstance().sendRoleMsg("背包中没有可作为强化材料的装备!");
            }
            else
            {
                HKEventSystem.getInstance().broadcastEvent(1066, HKPackDefine.Style.Smelting);
            }
        }
        else
        {
            // 取消
            for (int index = 0; index < materialDataList.Count; index++)
            {
                // Matches by reference, so only the exact record shown in this slot is removed.
                if (materialDataList[index] == _item.data)
                {
                    _item.data.isSelected = false;
                    _item.SetData(null);
                    materialDataList.RemoveAt(index);
                    break;
                }
            }

            // 刷新材料
            RefreshResultMaterial();
        }
    }

    // 刷新材料栏，已经新增道具的动画效果
    public void Refresh(HKItemDataL _itemData)
    {
        // Reacts only to changes in either result item, and not while an effect already runs.
        if (_itemData.itemModelId != material1.data.itemModelId && _itemData.itemModelId != material2.data.itemModelId)
        {
            return;
        }

        if (showPar)
        {
            return;
        }

        HKDebug.Log("道具发生变化,_____________", "g");

        startBtn.gameObject.SetActive(false);
        autoFillBtn.gameObject.SetActive(false);

        // After 0.9 s the slot icons, frames and names are hidden while the effects keep playing.
        vp_Timer.In(0.9f, () =>
        {
            for (int index = 0; index < equipItemList.Count; index++)
            {
                if (equipItemList[index].data != null)
                {
                    equipItemList[index].data.isSelected = false;
                }
                equipItemList[index].itemIco.gameObject.SetActive(false);
                equipItemList[index].qualitySp1.gameObject.SetActive(false);
                equipItemList[index].nameLabel.text = string.Empty;
            }
        });
        HKWaittingWindowTools.GetInstance().closeWaittingWindow();
        HKAudio.Play("Sound_UI_Item_UpgradeSuc", 1f);

        // With the defaults this fires after 1 + 0.5 + 0.5 = 2 s, once the dots have landed, and
        // resets the panel.
        vp_Timer.In(delayShowDot + dotDuration + 0.5f, () =>
        {
            HKMsgTipsTools.GetInstance().sendRoleMsg("分解成功");
            showPar = false;
            ClearData();

            // 刷新材料栏
            RefreshResultMaterial();
        });
        // Starts at once, so the break and dot effects overlap the 0.9 s hide above.
        ShowSucceedEffect();
    }

    // 设置材料装备
    public void SetMaterialEquip()
    {
        startBtn.gameObject.SetActive(false);
        for (int index = 0; index < equipItemList.Count; index++)
        {
            equipItemList[index].SetData(null);
        }

        // Start stays hidden until RefreshResultMaterial decides whether anything would be
        // produced.
        setMaterialTime = Time.time;
        materialDataList = HKForgeDataManager.GetInstance().materialList;
        previewDelayTime = materialDataList.Count * 0.2f;
        HKMaterialItem curMaterialItem = null;

        // 播放材料入槽效果
        List<int> indexList = new List<int>();
        List<short> indexList2 = new List<short>();
        for (int index = 0; index < equipItemList.Count; index++)
        {
            curMaterialItem = equipItemList[index];
            // Slot i fills after (i + 1) * 0.2 s; three items land at 0.2, 0.4 and 0.6 s, and
            // items past the slot count get no slot.
            if (index < materialDataList.Count)
            {
                materialDataList[index].isSelected = true;
                StartCoroutine(DelayMaterialInto((index + 1) * 0.2f, curMaterialItem, materialDataList[index], equipIntoList[index]));
                indexList.Add(index);
            }
            else
            {
                curMaterialItem.SetData(null);
            }
        }
        // Auto fill is offered only when nothing is picked.
        autoFillBtn.gameObject.SetActive(materialDataList.Count == 0);

        // 激活按钮
        HKToolsUtil.GetInstance().DelayExecute(materialDataList.Count * 0.2f, () =>
        {
            RefreshResultMaterial();
        });
    }

    IEnumerator DelayMaterialInto(float delayTime, HKMaterialItem materialItem, HKItemDataL materialData, ParticleSystem materialPar)
    {
        yield return new WaitForSeconds(delayTime);

        // The slot's data is set only after the delay, together with its effect and sound.
        HKUIManager.GetInstance().PlayUIEffect(materialPar, false);
        HKUIManager.GetInstance().PlayUIEffect(materialPar, true);

        HKAudio.Play("Sound_UI_Item_Punch", 1f);

        // 设置材料
        materialItem.SetData(materialData);
    }

    public void RefreshResultMaterial()
    {
        int index = HKForgeDataManager.GetInstance().materialList.Count;
        // Totals are reset and rebuilt from scratch; pairs are item id and count, and ids other
        // than the two results are skipped. Example: A with (m1,3),(m2,1) and B with (m1,2) give 5
        // and 1.
        this.material1.data.num = 0;
        this.material2.data.num = 0;

        List<KeyValuePair<int, int>> itemList;
        for (int i = 0; i < this.materialDataList.Count; i++)
        {
            itemList = this.materialDataList[i].itemModel.smeltingItemList;
            for (int j = 0; j < itemList.Count; j++)
            {
                KeyValuePair<int, int> pair = itemList[j];
                if (pair.Key == this.material1.data.itemModelId)
                {
                    this.material1.data.num += (short)pair.Value;
                }
                else if (pair.Key == this.material2.data.itemModelId)
                {
                    this.material2.data.num += (short)pair.Value;
                }
            }
        }
        this.material1.RefreshData();
        this.material2.RefreshData();

        this.breathEffect1.PlayEffect(new GameObject[] { this.material1.itemIco.gameObject });
        this.breathEffect2.PlayEffect(new GameObject[] { this.material2.itemIco.gameObject });

        // Start is only turned on here; callers hide it beforehand.
        if (this.material1.data.num != 0 || this.material2.data.num != 0)
        {
            this.startBtn.gameObject.SetActive(true);
        }
    }

    public void ShowSucceedEffect()
    {
        // Every dot restarts from its own slot's position.
        for (int index = 0; index < equipItemList.Count; index++)
        {
            Transform tempTrans = equipItemList[index].transform;
            dotParList[index].transform.localPosition = tempTrans.localPosition;
            dotParList2[index].transform.localPosition = tempTrans.localPosition;
        }

        showPar = true;
        showDotPar = false;
        dotPathDict.Clear();
        dotIndexList.Clear();
        dotPathDict2.Clear();
        dotIndexList2.Clear();

        // 播放破碎特效
        HKMaterialItem currItem = null;
        // Only filled slots break and get two paths, one to each result slot, through the shared
        // control points.
        for (int index = 0; index < equipItemList.Count; index++)
        {
            currItem = equipItemList[index];
            if (currItem.data != null)
            {
                HKUIManager.GetInstance().PlayUIEffect(equipDestroyParList[index], false);
                HKUIManager.GetInstance().PlayUIEffect(equipDestroyParList[index], true);

                // 产生光点，获取光点路径
                dotIndexList.Add(index);
                dotIndexList2.Add(index);
                dotPathDict.Add(index, GetBezierPath(dotDuration, currItem.transform.localPosition, material1.transform.localPosition, pointSp1.transform.localPosition, pointSp2.transform.localPosition));
                dotPathDict2.Add(index, GetBezierPath(dotDuration, currItem.transform.localPosition, material2.transform.localPosition, pointSp1.transform.localPosition, pointSp2.transform.localPosition));
            }
        }

        // 显示光点
        vp_Timer.In(this.delayShowDot, () =>
        {
            for (int index = 0; index < dotIndexList.Count; index++)
            {
                HKUIManager.GetInstance().PlayUIEffect(dotParList[index], false);
                HKUIManager.GetInstance().PlayUIEffect(dotParList[index], true);
                HKUIManager.GetInstance().PlayUIEffect(dotParList2[index], false);
                HKUIManager.GetInstance().PlayUIEffect(dotParList2[index], true);
            }
            showDotPar = true;
        });

        // At delayShowDot + dotDuration, 1.5 s by default, the result slots burst and Update stops
        // moving dots.
        vp_Timer.In(this.delayShowDot + dotDuration, () =>
        {
            HKUIManager.GetInstance().PlayUIEffect(materialPar1, false);
            HKUIManager.GetInstance().PlayUIEffect(materialPar1, true);

            HKUIManager.GetInstance().PlayUIEffect(materialPar2, false);
            HKUIManager.GetInstance().PlayUIEffect(materialPar2, true);

            showDotPar = false;
        });
    }

    public List<Vector3> GetBezierPath(float duration, Vector3 beginPos, Vector3 endPos, Vector3 point1, Vector3 point2)
    {
        Bezier bezier = new Bezier(beginPos, point1, point2, endPos);

        // Point count is targetFrameRate * duration truncated, e.g. 60 * 0.5 = 30; a zero or
        // negative frame rate gives an empty list, which Update ends on its first frame.
        int len = (int)(Application.targetFrameRate * duration);
        List<Vector3> list = new List<Vector3>();

        for (int i = 1; i <= len; i++)
        {
            // t runs from 1/len up to 1, so the start position itself is never a point.
            list.Add(bezier.GetPointAtTime(i / (float)len));
        }

        return list;
    }
}
