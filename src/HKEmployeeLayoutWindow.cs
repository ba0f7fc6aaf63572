/*
 * Runs a lineup screen where the player fills five slots from two pools: a scrollable list of
 * mercenaries and a grid of unlocked turned forms, with at most two turned forms placed at once.
 * Clicking a pool entry selects it and previews its 3D model. If that entry is not already placed,
 * it goes into the first empty slot with a flying-icon animation. Clicking a filled slot flies the
 * icon back to its pool entry, empties the slot and moves the remaining entries forward. The slot
 * contents are the shared state: SetLayoutData loads them from the ladder data manager, and
 * OnCloseWin writes them back, sending a save request only when they changed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class HKEmployeeLayoutWindow : HKUIWindowBase, HKGuideCommpant
{
    public UIButton backBtn;
    public GameObject layoutPrefab;
    public GameObject employeePrefab_Mercen;
    public GameObject employeePrefab_Turned;


    /// <summary>
    /// Pool of turned-form grid items; SetTurnedData reuses these by index and instantiates more
    /// when there are more open forms than pooled items.
    /// </summary>
    public List<HKEmployeeItem> turnedEmployeeList;
    public UISlider turnedSlider;

    /// <summary>
    /// The five lineup slots built in Awake; a slot's position in this list is the saved position
    /// minus one.
    /// </summary>
    public List<HKEmployeeItem> layoutEmployeeList;
    /// <summary>
    /// Scrollable mercenary list; its data list holds the HKEmployeeVo objects built in
    /// SetMercenData, and their isSelect flags mark mercenaries already placed.
    /// </summary>
    public AdvenceListContent advenceContent;
    public UISlider mercenSlider;

    public UIGrid layout_Grid;
    public UIGrid mercen_Grid;
    public UIGrid turned_Grid;

    /// <summary>
    /// Single highlight sprite, reparented under whichever item is currently selected.
    /// </summary>
    public UISprite selectSp;

    public Camera MercenCamera;

    /// <summary>
    /// Maps a turned type, cast to HKPlayerState, to the avatar name played in the role model
    /// window; types with no entry play an empty avatar name.
    /// </summary>
    static Dictionary<HKSpriteDefine.HKPlayerState, string> TurnedAvatar = new Dictionary<HKSpriteDefine.HKPlayerState, string>()
    {
        {HKSpriteDefine.HKPlayerState.Fire,"CH_Evil_Fire_Suit01"},
        {HKSpriteDefine.HKPlayerState.Light,"CH_Holy_Light_Siut03"},
        {HKSpriteDefine.HKPlayerState.Poison,"CH_Evil_Du"},
        {HKSpriteDefine.HKPlayerState.Wind,"CH_Holy_Wind"},
        {HKSpriteDefine.HKPlayerState.Ice,"CH_Holy_Ice"},
        {HKSpriteDefine.HKPlayerState.Thunder,"CH_Evil_Bolt"},
    };

    /// <summary>
    /// Holds the currently previewed entry; OnOpen clears its data so that SetTurnedData picks a
    /// default.
    /// </summary>
    public HKEmployeeItem selectEmployee;

    public EquipWindow3DModelTextureListener xuanzhuan3D;
    public GameObject mercenModelGo;

    public GameObject m_MercenGameObject;
    [HideInInspector]
    public GameObject m_3dModelObject;

    public Camera camera;

    /// <summary>
    /// Duration in seconds of each icon flight; removals also wait this long before unmarking the
    /// pool entry and compacting the slots.
    /// </summary>
    public float flyTime = 0.4f;

    /// <summary>
    /// Shown for the whole of a flight and hidden in the tween's finish handler.
    /// </summary>
    public GameObject clickMask;

    private void Awake()
    {
        Camera uicam = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetCameraByLayer("UI");
        if (uicam != null)
        {
            // Scales the model camera by the UI camera's size: new size = size * uiSize. For
            // example, a UI size of 1.2 and a model camera size of 2 give 2 + 2 * 0.2 = 2.4.
            float addScale = uicam.orthographicSize - 1f;
            MercenCamera.orthographicSize = MercenCamera.orthographicSize + MercenCamera.orthographicSize * addScale;
        }
        HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().Register(this, gameObject, this.GetType().FullName);

        {
            layoutEmployeeList = new List<HKEmployeeItem>();

            // Exactly five slots are created, so saved positions must be 1 to 5 for
            // SetLayoutData's position - 1 index.
            for (int i = 0; i < 5; i++)
            {
                GameObject itemGo = Instantiate(layoutPrefab);
                itemGo.transform.parent = layout_Grid.transform; itemGo.transform.localPosition = Vector3.zero; itemGo.transform.localScale = Vector3.one;
                itemGo.SetActive(true);
                HKEmployeeItem item = itemGo.GetComponent<HKEmployeeItem>();
                item.onItemClick += OnEmployeeItemClick;
                layoutEmployeeList.Add(item);
            }
        }
        // Slots, mercenary rows and turned items all route to the same click handler, which tells
        // them apart by the list that contains the item.
        advenceContent.onItemClick += new AdvenceListContent.OnItemClickDelegate(OnEmployeeItemClick);


        layout_Grid.repositionNow = true;

        clickMask.SetActive(false);


        EventDelegate.Add(backBtn.onClick, OnCloseWin);
    }

    public override void OnOpen()
    {
        base.OnOpen();
        camera.enabled = true;
        // Asks for the saved lineup; SetLayoutData is what applies the manager's
        // employeeLayoutList to the slots.
        HKRequestManager.getInstance().ReqEmployeeLayoutData();

        // Must come before SetTurnedData, whose loop selects its first item only while
        // selectEmployee.data is null.
        selectEmployee.SetData(null);

        SetMercenData();
        SetTurnedData();
    }

    public override void OnClose()
    {
        camera.enabled = false;
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.Role3DModelWindow);
    }


    public void SetMercenData()
    {
        List<HKEmployeeVo> rankVoList = new List<HKEmployeeVo>();
        List<HKMercenBaseData> mercens = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().m_mercenNetData;
        // LINQ's OrderByDescending is a stable sort, so the second call makes starServer the
        // primary key and keeps level-descending order among equal starServer values.
        mercens = mercens.OrderByDescending(l => l.level).OrderByDescending(l => l.starServer).ToList();

        HKEmployeeVo item;
        HKMercenBaseData mercenBaseData;
        List<object> voList = new List<object>();
        for (int i = 0; i < mercens.Count; i++)
        {
            mercenBaseData = mercens[i];
            item = new HKEmployeeVo();
            item.type = EmployeeType.Mercen;
            item.mercenData = mercenBaseData;
            rankVoList.Add(item);
            voList.Add(item);
        }

        advenceContent.setData(voList);


        // Gives the first row a fixed GameObject name, whichever mercenary sorts first; GetItem(0)
        // is null-checked for an empty list.
        BaseListItem bse_item= advenceContent.GetItem(0);
        if (bse_item !=null)
        {
            bse_item.gameObject.name = "FirstMercen_TianTi";
        }
    }

    public void SetTurnedData()
    {
        List<HKEmployeeVo> rankVoList = new List<HKEmployeeVo>();

        
        // Order follows the Values of turnedItems; only entries with IsOpen set become grid items.
        List<HKTurnedDefine.HkTurnedItem> curItems = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.TurnedData.turnedItems.Values.ToList();
        for (int i = 0; i < curItems.Count; i++)
        {
            if (!curItems[i].IsOpen)
                continue;
            HKEmployeeVo item = new HKEmployeeVo();
            item.type = EmployeeType.Turned;
            item.turnedData = HKSingletonMonoBehaviour<HKSpriteBaseModelManager>.GetInstance().GetTurnedData(curItems[i].id);
            rankVoList.Add(item);
        }
        for (int i = 0; i < rankVoList.Count; i++)
        {
            HKEmployeeItem item;
            // Reuses pooled items before instantiating, so repeated opens do not grow the pool
            // past the largest count seen.
            if (i < turnedEmployeeList.Count)
            {
                item = turnedEmployeeList[i];
            }
            else
            {
                GameObject itemGo = Instantiate(employeePrefab_Turned);
                itemGo.transform.parent = turned_Grid.transform; itemGo.transform.localPosition = Vector3.zero; itemGo.transform.localScale = Vector3.one;
                item = itemGo.GetComponent<HKEmployeeItem>();
                item.onItemClick = OnEmployeeItemClick;
                turnedEmployeeList.Add(item);
            }
            // Renames each item to its index, for example "0", "1", matching its place in
            // turnedEmployeeList.
            item.gameObject.name = i + string.Empty;
            item.gameObject.SetActive(true);
            item.SetData(rankVoList[i]);
            item.SetSelectState(false);
            // Only the first item reaches this branch after an open, because SetData fills
            // selectEmployee.data; that item becomes the default preview.
            if (selectEmployee.data == null)
            {
                selectEmployee.SetData(item.data);
                SetSelectState(item.transform);
                // The preview is started as a coroutine that waits one frame before building the
                // model.
                StartCoroutine(SetTargetInfo(selectEmployee.data));
            }

        }

    }

    /// <summary>
    /// Moves the single highlight under the given item and resets its local transform. Deactivating
    /// and then activating it runs its components' OnDisable and OnEnable again.
    /// </summary>
    private void SetSelectState(Transform parentTs)
    {
        selectSp.transform.parent = parentTs;
        selectSp.transform.localPosition = Vector3.zero;
        selectSp.transform.localScale =Vector3.one;
        selectSp.gameObject.SetActive(false);
        selectSp.gameObject.SetActive(true);
    }

    /// <summary>
    /// Rebuilds the slots from the manager's saved list: every slot is cleared, then each saved
    /// entry goes to layoutEmployeeList[position - 1]. Matching mercenary rows are flagged isSelect
    /// and redrawn, and matching turned items are marked selected.
    /// </summary>
    public void SetLayoutData()
    {
        List<HKEmployeeVo> dataList = HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().employeeLayoutList;
        HKEmployeeItem empltyItem;
        HKEmployeeVo itemVo;
        HKEmployeeItem itemC;
        List<object> content_VoList = advenceContent.GetDataList();
        for (int i = 0; i < layoutEmployeeList.Count; i++)
        {
            layoutEmployeeList[i].SetData(null);
        }
        int turnedCount = 0;
        for (int i = 0; i < dataList.Count; i++)
        {
            empltyItem = layoutEmployeeList[dataList[i].position - 1];
            empltyItem.SetData(dataList[i]);
            if (empltyItem.data.type == EmployeeType.Mercen)
            {
                for (int j = 0; j < content_VoList.Count; j++)
                {
                    itemVo = content_VoList[j] as HKEmployeeVo;
                    if (itemVo != null)
                    {
                        // Mercenaries are matched by mercenData.id. Turned forms are matched by
                        // turned_type below.
                        if (itemVo.mercenData.id == empltyItem.data.mercenData.id)
                        {
                            itemVo.isSelect = true;
                            advenceContent.RefReshItem(content_VoList[j]);
                        }
                    }
                }
            }
            else if (empltyItem.data.type == EmployeeType.Turned)
            {
                for (int j = 0; j < turnedEmployeeList.Count; j++)
                {
                    itemC = turnedEmployeeList[j];
                    if (itemC.data != null)
                        if (itemC.data.turnedData.turned_type == empltyItem.data.turnedData.turned_type)
                        {
                            itemC.SetSelectState(true);
                            turnedCount++;
                        }
                }
            }
        }
        // With two turned forms placed, the cap is reached, so every turned item that is not
        // selected is drawn in black and white.
        if (turnedCount == 2)
        {
            for (int i = 0; i < turnedEmployeeList.Count; i++)
            {
                if (!turnedEmployeeList[i].data.isSelect)
                {
                    turnedEmployeeList[i].SetBlackAndWhite(true);
                }
            }
        }
    }

    /// <summary>
    /// Ignores nulls, non-HKEmployeeItem items, items with isCD set and empty items. It then
    /// branches on the item's list: a slot click removes the entry, and a mercenary row or turned
    /// item click selects it and places it if it is not already placed.
    /// </summary>
    private void OnEmployeeItemClick(BaseListItem _baseItem)
    {
        if (_baseItem == null)
            return;
        HKEmployeeItem _item = _baseItem as HKEmployeeItem;
        if (_item == null)
            return;
        if (_item.isCD)
        {
            return;
        }
        if (_item.data == null)
        {
            return;
        }
        if (layoutEmployeeList.Contains(_item))
        {
            Vector3 beginPos = _item.transform.position;
            if (_item.data.type == EmployeeType.Mercen)
            {
                List<object> voList = advenceContent.GetDataList();
                HKEmployeeVo itemVo;
                // Stays -1 if no row has the slot's mercenary id; the last matching row wins.
                int index = -1;
                for (int i = 0; i < voList.Count; i++)
                {
                    itemVo = voList[i] as HKEmployeeVo;
                    if (_item.data!=null&&itemVo.mercenData!=null)
                    if (itemVo.mercenData.id == _item.data.mercenData.id)
                    {
                        index = i;
                    }
                }
                // Setting index scrolls the list to that row so that its head icon has a position
                // to fly to.
                advenceContent.index = index;
                HKEmployeeItem endItem = advenceContent.GetItem(index) as HKEmployeeItem;
                Vector3 endPos = endItem.headIcon.transform.position;
                GameObject iconGo = Instantiate(endItem.headIcon.gameObject);
                // The slot is emptied before the flight; ShowFlyEffect refreshes it when the copy
                // lands.
                _item.SetData(null);
                ShowFlyEffect(iconGo, beginPos, endPos, _item, null);
                HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(flyTime, () =>
                {
                    endItem.SetSelectState(false);

                    // Runs after flyTime so that the emptied slot shows through the flight before
                    // the others move forward.
                    RetractLayout();
                });
            }
            else if (_item.data.type == EmployeeType.Turned)
            {
                Vector3 endPos=Vector3.zero;
                for (int i = 0; i < turnedEmployeeList.Count; i++)
                {
                    HKEmployeeItem endItem = turnedEmployeeList[i];
                    HKEmployeeVo inVo = turnedEmployeeList[i].data;
                    HKDebug.Log("--------------"+endItem+"|"+endItem.data+"|"+endItem.data.turnedData, "g", "HKDEBUG");
                    if (endItem.data.turnedData.id == _item.data.turnedData.id)
                    {
                        // The flight must wait until the turned grid has scrolled to the target
                        // item, so it is attached to the slider's onChange as a one-shot delegate
                        // (the true argument) and then triggered by moving the slider.
                        EventDelegate.Add(turnedSlider.onChange, () =>
                        {
                            endPos = endItem.headIcon.transform.position;
                            GameObject iconGo = Instantiate(endItem.headIcon.gameObject);
                            _item.SetData(null);
                            ShowFlyEffect(iconGo, beginPos, endPos, _item, null);
                            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(flyTime, () =>
                            {
                                endItem.SetSelectState(false);
                                HKEmployeeItem tempItem;
                                for (int k = 0; k < turnedEmployeeList.Count; k++)
                                {
                                    tempItem = turnedEmployeeList[k];
                                    // Removing a turned form drops the count below two, so every
                                    // item's black-and-white state is cleared.
                                    tempItem.SetBlackAndWhite(false);
                                }
                                RetractLayout();
                            });

                        }, true
                        );

                        // Scroll fraction for the item's index. For example, with 4 items and i =
                        // 2 it is 2 / 4 = 0.5.
                        float Value = Mathf.Clamp01((float)i / (float)turnedEmployeeList.Count);
                        // Assigning the value it already has would not fire onChange, so the
                        // handlers are run directly, with UIProgressBar.current set as it would be
                        // during a real change.
                        if (turnedSlider.value == Value)
                        {
                            UIProgressBar.current = turnedSlider;
                            EventDelegate.Execute(turnedSlider.onChange);
                            UIProgressBar.current = null;
                        }
                        else
                        {
                            turnedSlider.value = Value;
                        }
                        break;
                    }
                }
            }
        }
        else if (advenceContent.getItemList().Contains(_item))
        {
            SetSelectState(_item.transform);
            selectEmployee.SetData(_item.data);
            StartCoroutine(SetTargetInfo(selectEmployee.data));
            // Entries already placed are only previewed; they cannot be placed twice.
            if (_item.data.isSelect)
            {
                return;
            }

            // A full lineup shows a tip that the placed count has reached its maximum and nothing
            // more can be placed.
            HKEmployeeItem itemC = GetEmptyItem(layoutEmployeeList);
            if (itemC == null)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("上阵数量已达到最大值，无法再上阵更多");
                return;
            }

            // The slot gets its data at once; the icon flight is only visual and ends with a
            // refresh of that slot.
            itemC.InstallData(_item.data);
            _item.SetSelectState(true);


            Vector3 beginPos = _item.headIcon.transform.position;
            Vector3 endPos = itemC.transform.position;
            GameObject iconGo = Instantiate(_item.headIcon.gameObject);
            ShowFlyEffect(iconGo, beginPos, endPos, itemC);
        }
        else if (turnedEmployeeList.Contains(_item))
        {
            SetSelectState(_item.transform);
            selectEmployee.SetData(_item.data);
            StartCoroutine(SetTargetInfo(selectEmployee.data));
            if (_item.data.isSelect)
            {
                return;
            }
            int turnedCount = 0;

            for (int i = 0; i < layoutEmployeeList.Count; i++)
            {
                if (layoutEmployeeList[i].data != null && layoutEmployeeList[i].data.type == EmployeeType.Turned)
                {
                    turnedCount++;
                }
            }
            // At most two turned forms may be placed; a third click only selects and previews.
            if (turnedCount == 2)
            {
                return;
            }

            HKEmployeeItem itemC = GetEmptyItem(layoutEmployeeList);
            if (itemC == null)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("上阵数量已达到最大值，无法再上阵更多");
                return;
            }
            _item.SetSelectState(true);

            itemC.InstallData(_item.data);

            Vector3 beginPos = _item.headIcon.transform.position;
            Vector3 endPos = itemC.transform.position;
            GameObject iconGo = Instantiate(_item.headIcon.gameObject);
            // The local count is increased when the icon lands. Reaching two applies the same
            // grey-out as SetLayoutData.
            ShowFlyEffect(iconGo, beginPos, endPos, itemC, () =>
            {
                turnedCount++;
                if (turnedCount == 2)
                {
                    for (int i = 0; i < turnedEmployeeList.Count; i++)
                    {
                        if (!turnedEmployeeList[i].data.isSelect)
                        {
                            turnedEmployeeList[i].SetBlackAndWhite(true);
                        }
                    }
                }
            });
        }
    }

    /// <summary>
    /// 收拢阵容: 已上阵的依次前移, 空位留在后面
    /// </summary>
    private void RetractLayout()
    {
        // Keeps slot order. For example, [A, empty, B, empty, C] becomes [A, B, C, empty, empty].
        List<HKEmployeeVo> placed = new List<HKEmployeeVo>();
        for (int i = 0; i < layoutEmployeeList.Count; i++)
        {
            if (layoutEmployeeList[i].data != null)
            {
                placed.Add(layoutEmployeeList[i].data);
            }
        }
        for (int i = 0; i < layoutEmployeeList.Count; i++)
        {
            layoutEmployeeList[i].SetData(i < placed.Count ? placed[i] : null);
        }
    }

    /// <summary>
    /// Returns the first entry whose data is null, or null when every entry is filled; callers
    /// treat null as a full lineup.
    /// </summary>
    private HKEmployeeItem GetEmptyItem(List<HKEmployeeItem> _dataList)
    {
        for (int i = 0; i < _dataList.Count; i++)
        {
            if (_dataList[i].data == null)
            {
                return _dataList[i];
            }
        }
        return null;
    }






    /// <summary>
    /// Moves targetGo, a copy of a head icon, from beginPos to endPos in world space over flyTime.
    /// When it arrives, the copy is hidden and destroyed, flyItem is redrawn, the mask is hidden
    /// and callBack runs.
    /// </summary>
    public void ShowFlyEffect(GameObject targetGo, Vector3 beginPos, Vector3 endPos, HKEmployeeItem flyItem, Action callBack = null)
    {
        HKDebug.Log("flyIng", "g", "HKDEBUG");
        clickMask.SetActive(true);
        // Mask and flying copy both go to the UIFront layer so they draw above the window.
        clickMask.layer = LayerMask.NameToLayer("UIFront");

        targetGo.layer = LayerMask.NameToLayer("UIFront");
        targetGo.transform.position = beginPos;
        targetGo.SetActive(true);
        HKDebug.Log("ShowFlyEffect : " + beginPos, "g", "HKDEBUG");
        TweenPosition tween = TweenPosition.Begin(targetGo, flyTime, endPos);
        tween.from = beginPos;
        tween.worldSpace = true;
        // Added as a one-shot handler, so the cleanup runs once per flight.
        EventDelegate.Add(tween.onFinished, () =>
        {
            UIWidget effectWidget = tween.GetComponent<UIWidget>();
            if (effectWidget != null)
            {
                effectWidget.alpha = 0;
            }
            DestroyImmediate(tween.gameObject, true);
            flyItem.Refresh();
            clickMask.SetActive(false);
            if (callBack != null)
            {
                callBack();
            }
            HKDebug.Log("Mask_Hide", "g", "HKDEBUG");
        }, true
        );
    }

    /// <summary>
    /// Waits one frame, then previews the entry. A mercenary gets a loaded prefab under
    /// m_MercenGameObject, replacing the last one. A turned form is shown in the role model window.
    /// </summary>
    private IEnumerator SetTargetInfo(HKEmployeeVo _data)
    {
        yield return 0;
        if (_data.type == EmployeeType.Mercen)
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.Role3DModelWindow);
            mercenModelGo.gameObject.SetActive(true);
            HKMercenModel mercenModel = _data.mercenData.model;
            Destroy(m_3dModelObject);
            m_3dModelObject = null;
            // Loads the mercenary's avatar prefab from the HKSprite/HKMonster path through the
            // resource loader.
            GameObject monsterObj = HKResLoad.GetInstance().Load(mercenModel.avatarid, true, AssetBundleType.Prefab, "HKSprite/HKMonster") as GameObject;

            var tempTransforms = monsterObj.GetComponentsInChildren<Transform>();
            foreach (var tempTransform in tempTransforms)
            {
                // Every child transform is moved to the Water layer, including the root.
                tempTransform.gameObject.layer = LayerMask.NameToLayer("Water");
            }
            // The controller, monster behaviour and root motion are turned off so the preview
            // model stays where the UI position puts it.
            if (monsterObj.GetComponent<CharacterController>() != null)
            {
                monsterObj.GetComponent<CharacterController>().enabled = false;
            }
            if (monsterObj.GetComponent<HKSpriteMonsterL>() != null)
            {
                monsterObj.GetComponent<HKSpriteMonsterL>().enabled = false;
            }
            if (monsterObj.GetComponent<Animator>() != null)
            {
                monsterObj.GetComponent<Animator>().applyRootMotion = false;
            }

            monsterObj.transform.parent = m_MercenGameObject.transform;

            m_3dModelObject = monsterObj;

            monsterObj.transform.localScale = mercenModel.ui_scale_vector3;
            monsterObj.transform.localPosition = new Vector3(mercenModel.ui_position_vector3.x, mercenModel.ui_position_vector3.y, mercenModel.ui_position_vector3.z);
            monsterObj.transform.localEulerAngles = mercenModel.ui_angle_vector3;
            xuanzhuan3D.gameObject.SetActive(true);
            // Hands the new model to the listener used for rotating the preview.
            xuanzhuan3D.model_3d = m_3dModelObject;

        }
        else if (_data.type == EmployeeType.Turned)
        {
            xuanzhuan3D.gameObject.SetActive(false);
            mercenModelGo.gameObject.SetActive(false);
            string avatar = string.Empty;
            HKSpriteDefine.HKPlayerState turend_Type = (HKSpriteDefine.HKPlayerState)_data.turnedData.turned_type;
            if (TurnedAvatar.ContainsKey(turend_Type))
                avatar = TurnedAvatar[turend_Type];
            HKRoleModelWindow rolemodelManager = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<HKRoleModelWindow>(HKUIDefine.WindowType.Role3DModelWindow, false);
            GameObject model = rolemodelManager.ShowModel;
            // The model window's ShowModel is read before and after Play; a different object after
            // Play means a new model was created, and its turned effect is removed.
            rolemodelManager.Play(avatar, false, 3, HKRoleModelWindow.PlayType.Normal);
            if (rolemodelManager.ShowModel != null)
            {
                HKTurnedDataBase currentData = _data.turnedData;
                if (rolemodelManager.ShowModel != model)
                    HKClothManager.RemoveTurnedEffect(rolemodelManager.ShowModel);
                int effectID = (currentData.turned_level - 1) / 10;

                // The level effect is added only above level 10. For example, level 25 removes any
                // effect and adds one for the type at level 25, while level 8 adds none.
                if (currentData.turned_level > 10)
                {
                    HKClothManager.RemoveTurnedEffect(rolemodelManager.ShowModel);
                    HKClothManager.AddTurnedEffect(rolemodelManager.ShowModel, turend_Type, currentData.turned_level);
                }
            }
        }
    }



    /// <summary>
    /// Closes the window, stamps each placed entry with its slot number (index + 1), and splits the
    /// entries into mercenary and turned lists. It sends a save only if the lineup differs from the
    /// manager's employeeLayoutList.
    /// </summary>
    private void OnCloseWin()
    {
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.EmployeeLayoutWindow);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.Role3DModelWindow);
        List<HKEmployeeVo> mercenLayout = new List<HKEmployeeVo>();
        List<HKEmployeeVo> turnedLayout = new List<HKEmployeeVo>();
        List<HKEmployeeVo> employeeLayout = new List<HKEmployeeVo>();
        HKEmployeeItem item;
        bool isEmployeeLayoutSame = false;
        for (int i = 0; i < layoutEmployeeList.Count; i++)
        {
            item = layoutEmployeeList[i];
            if (item.data != null)
            {
                item.data.position = i + 1;
                if (item.data.type == EmployeeType.Mercen)
                {
                    mercenLayout.Add(item.data);
                }
                else if (item.data.type == EmployeeType.Turned)
                {
                    turnedLayout.Add(item.data);
                }
                employeeLayout.Add(item.data);
            }

        }

        //为一样则不发协议
        if (employeeLayout.Count == HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().employeeLayoutList.Count)
        {
            HKEmployeeVo item1;
            HKEmployeeVo item2;
            for (int i = 0; i < employeeLayout.Count; i++)
            {
                item1 = employeeLayout[i];
                item2 = HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().employeeLayoutList[i];
                if (item1.type == item2.type)
                {
                    if (item1.type == EmployeeType.Mercen)
                    {
                        if (item1.mercenData.id == item2.mercenData.id)
                        {
                            continue;
                        }
                    }
                    else if (item1.type == EmployeeType.Turned)
                    {
                        if (item1.turnedData.turned_type == item2.turnedData.turned_type)
                        {
                            continue;
                        }
                    }
                }
                isEmployeeLayoutSame = true;
                break;
            }
        }
        else
        {
            isEmployeeLayoutSame = true;
        }
        // The pending list is recorded whether or not a request is sent.
        HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().waitingLayoutSaveList = employeeLayout;
        if (isEmployeeLayoutSame)
            HKRequestManager.getInstance().ReqEmployeeLayoutSave(mercenLayout, turnedLayout);
    }


    /// <summary>
    /// Both guide callbacks have empty bodies; Awake registers the window with the guide manager
    /// under its full type name.
    /// </summary>
    public void GuideProgress(HKGuideBaseData _baseData)
    {

    }

    public void GuideClear()
    {

    }
}
