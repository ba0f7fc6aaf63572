/*
 * Drives the gem-merging panel. A selected gem stack fills the material slots, the next-grade
 * stone is shown as a preview, and the start or auto button sends a merge request for one merge or
 * for a computed batch. SetMaterialGemItemData loads the stack and, through CheckAutoResult, works
 * out how many merges the held count of item 9408 allows. Refresh, given item data matching the
 * preview, plays ShowSucceedEffect and schedules DelayMakeSuccess, which reloads the panel or
 * closes it. The showPar flag blocks clicks while these animations run, and Update moves the dot
 * particles along paths that ShowSucceedEffect precomputes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//宝石合成
public class HKGemMake : MonoBehaviour {
    /// <summary>
    /// Forge window that OnClose hands control back to when the panel was opened from it.
    /// </summary>
    private HKForgeWindow baseParent;
    public List<HKMaterialItem> materialItemList;
    public UILabel expendGoldLabel;
    public UISprite expendIcoSp;
    public UILabel stoneNumLabel;
    public UILabel autoTipLabel;
    /// <summary>
    /// Slot showing the next-grade stone; Refresh matches incoming items against its data id.
    /// </summary>
    public HKMaterialItem previewGemItem;

    public UIButton autoBtn;
    public UIButton startBtn;
    public UIButton closeBtn;

    /// <summary>
    /// The positions of pointSp1 and pointSp2 are used only as the two control points of the curve
    /// the dots fly along.
    /// </summary>
    public UISprite pointSp1;
    public UISprite pointSp2;

    /// <summary>
    /// dotParList, materialParList and materialGemIntoList are indexed in step with
    /// materialItemList, so each needs at least as many entries as there are material slots.
    /// </summary>
    public List<ParticleSystem> dotParList;
    public List<ParticleSystem> materialParList;
    public List<ParticleSystem> materialGemIntoList;
    public ParticleSystem previewGemPar;
    public ParticleSystem previewIntoPar;
    /// <summary>
    /// Size of the selected stack; slots beyond this count stay empty, and CheckAutoResult divides
    /// it by 3.
    /// </summary>
    private int gemNum;
    private HKItemDataL gemData;
    /// <summary>
    /// Kept apart from gemData so DelayMakeSuccess can recount the stack after a merge; ClearData
    /// resets it to 0.
    /// </summary>
    private int materialGemId = 0;

    HKBreatheEffect breathEffect;
    private bool isInit = false;

    /// <summary>
    /// Seconds before the dots start flying; the preview effect plays at delayShowDot +
    /// dotDuration, and DelayMakeSuccess reports 0.5 s after that.
    /// </summary>
    public float delayShowDot = 1f;
    public float dotDuration = 0.5f;

    string materialName = string.Empty;

    /// <summary>
    /// autoMakeCount stays 0 for a single merge and holds the batch size after CheckAutoResult,
    /// which is how DelayMakeSuccess chooses its message; autoExpend is the matching count of item
    /// 9408 to spend.
    /// </summary>
    int autoMakeCount = 0;
    int autoExpend = 0;
    void Start()
    {
        // Adds the breathing effect once, to the preview slot; later calls only play or stop it.
        if (breathEffect == null)
        {
            breathEffect=previewGemItem.gameObject.AddComponent<HKBreatheEffect>();
        }
    }

    /// <summary>
    /// Item id last handled by Refresh, so a repeated notice for the same result is ignored; the
    /// button handlers reset it to 0 before each request.
    /// </summary>
    int lastTipId;
    bool showDotPar;
    /// <summary>
    /// True while a fill-in or success animation runs; OnBtnClick ignores clicks until it is
    /// cleared.
    /// </summary>
    bool showPar;
    void Update()
    {
        // Each frame, every active dot jumps to the next precomputed point of its path and
        // consumes it, so a path of N points lasts N frames.
        if (showDotPar && dotIndexList.Count > 0)
        {
            for (int i = 0; i < dotIndexList.Count; i++)
            {
                List<Vector3> path = dotPathDict[dotIndexList[i]];
                // A used-up path stops its particle and drops the slot from both collections; i--
                // keeps the loop from skipping the entry that shifts into index i.
                if (path.Count == 0)
                {
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(dotParList[i], false);
                    dotPathDict.Remove(dotIndexList[i]);
                    dotIndexList.RemoveAt(i);
                    i--;
                }
                else
                {
                       dotParList[i].transform.localPosition = path[0];
                       path.RemoveAt(0);
                }
            }
        }
    }

    public void Init(HKForgeWindow _baseParent)
    {
        // The guard keeps the handlers from being subscribed twice, which would run each click
        // handler more than once.
        if (isInit)
        {
            return;
        }
            isInit = true;
            baseParent = _baseParent;
            autoBtn.gameObject.SetActive(false);
            previewGemItem.SetData(null);
            previewGemItem.OnItemClick += OnGemItemClick;
            for (int i = 0; i < materialItemList.Count; i++)
            {
                materialItemList[i].SetData(null);
                materialItemList[i].OnItemClick += OnGemItemClick;
            }
            // Parks each dot particle on its material slot so the first flight starts from there.
            for (int i = 0; i < materialItemList.Count; i++)
            {
                Transform tran = materialItemList[i].transform;
                dotParList[i].transform.localPosition = tran.localPosition;

            }
            // Buttons stay hidden until SetMaterialGemItemData has built the preview.
            startBtn.gameObject.SetActive(false);
            autoBtn.gameObject.SetActive(false);

            // All three buttons share OnBtnClick, which tells them apart through UIButton.current.
            EventDelegate.Add(startBtn.onClick, OnBtnClick);
            EventDelegate.Add(autoBtn.onClick, OnBtnClick);
            EventDelegate.Add(closeBtn.onClick, OnBtnClick);
            ClearData();

    }

    private void OnClose(object obj = null)
    {
        ClearData();
        // When opened from the forge window, return to its main view; otherwise close everything
        // and reopen whichever window ComeFrome names.
        if (HKForgeWindow.ComeFrome == HKUIDefine.WindowType.ForgeWindow)
        {
            baseParent.ShowMainUI();
        }
        else
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().closeAllWindow();
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKForgeWindow.ComeFrome);
        }

    }

    private void OnGemItemClick(HKMaterialItem _item)
    {

    }
    private void CheckAutoResult()
    {
        autoMakeCount = 0;
        autoExpend = 0;
        // Three gems make one merge, by integer division: 10 gems give 3 merges, and 2 gems give 0
        // and a tip.
        int makeNum = Mathf.FloorToInt(gemNum / 3);
        if (makeNum == 0)
        {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("至少需要[77e8ef]3[-]颗才能合成");
            return;
        }
        Table_LevelConsumeModel levelModel = HKSingletonMonoBehaviour<LevelConsumeManager>.GetInstance().GetDataByLevel(gemData.grade);
        int havedCount = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(9408);
        // When the level needs item 9408, the batch shrinks until the held count covers it: with 3
        // merges, yanmoji 2 and 5 held, 5 < 6 drops it to 2, then 5 < 4 fails, so 2 merges spend
        // 4.
        if (levelModel.yanmoji != 0)
        {
            while (havedCount < levelModel.yanmoji * makeNum)
            {
                --makeNum;
            }
        }
        autoMakeCount = makeNum;
        autoExpend = levelModel.yanmoji * makeNum;
        // If nothing is affordable, autoMakeCount stays 0, and OnBtnClick turns that into a
        // missing-material or too-few-gems tip.
        if (makeNum == 0)
        {
            return;
        }

        autoTipLabel.text =string.Format("[7eadb8]背包剩余: {0} *[2fdcd6]{1}[-][-]", HKItemDefine.ColoringWidthGradeFontColor_Stone_str(gemData.itemModel.name_i18n, gemData.grade), gemNum);

        string previewName=HKItemDefine.ColoringWidthGradeFontColor_Stone_str(previewGemItem.data.itemModel.name_i18n, (byte)previewGemItem.data.itemModel.grade);
        // Without a cost the tip gives only the batch size; otherwise it also states how many of
        // item 9408 will be spent.
        if (autoExpend == 0)
        {
            autoTipLabel.text += "         "+string.Format("[7eadb8]当前可批量合成 [2fdcd6]{0} [-]个 {1}[-]",autoMakeCount,previewName);
        }  
        else
        {
            autoTipLabel.text +="         "+ string.Format("[7eadb8]当前可消耗[2fdcd6] {0} [-]个研磨剂批量合成 [2fdcd6]{1} [-]个 {2}[-]", autoExpend, autoMakeCount, previewName);
        }
          
    }
    private void OnBtnClick()
    {
        // Clicks are dropped while an animation runs, so no request is sent mid-effect.
        if (showPar)
        {
            return;
        }
        UIButton obj = UIButton.current;
        if (obj == startBtn)
        {
            Table_LevelConsumeModel levelModel = HKSingletonMonoBehaviour<LevelConsumeManager>.GetInstance().GetDataByLevel(gemData.grade);
            // A single merge needs yanmoji of item 9408 on hand whenever the level asks for any.
            if (levelModel.yanmoji != 0)
            {
            int havedCount=    HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(9408);
                if (havedCount < levelModel.yanmoji)
                {
                    HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("缺少{0}", materialName));
                    return;
                }
            }
		
            // Resetting lastTipId lets Refresh handle the result even when it is the same stone as
            // the last merge; autoMakeCount 0 makes DelayMakeSuccess report a single gem.
            lastTipId = 0;
            autoMakeCount = 0;
            autoExpend = 0;
            breathEffect.StopEffect();
            startBtn.gameObject.SetActive(false);
            autoBtn.gameObject.SetActive(false);

            HKRequestManager.getInstance().reqGemMake(gemData.postion, (short)1);
        }
        else if (obj == autoBtn)
        {
            // autoMakeCount is set only by CheckAutoResult; 0 means no batch is possible, and
            // gemNum decides which reason to show.
            if (autoMakeCount == 0)
            {
                if (gemNum < 3)
                {
                    HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("至少需要[77e8ef]3[-]颗才能合成");
                }
                else
                {
                    HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("缺少{0}", materialName));
                }
                return;
            }
            breathEffect.StopEffect();
            startBtn.gameObject.SetActive(false);
            autoBtn.gameObject.SetActive(false);
            // Every slot and the preview show the batch size while the request waits.
            for (int i = 0; i < materialItemList.Count; i++)
            {
                materialItemList[i].NumUiLabel.text = autoMakeCount + string.Empty;
            }
            previewGemItem.NumUiLabel.text = autoMakeCount + string.Empty;
            lastTipId = 0;
            // The request goes out one second later; autoMakeCount is read at that moment and sent
            // as a short.
            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1.0f, delegate()
            {
                HKRequestManager.getInstance().reqGemMake(gemData.postion, (short)autoMakeCount);
            });
        }
        else if (obj == closeBtn)
        {
            OnClose();
        }
    }

    /// <summary>
    /// Fills one material slot after its delay, with a sound and a particle; stopping the particle
    /// first restarts it from the beginning.
    /// </summary>
    IEnumerator DelayMaterialInto(float delayTime,HKMaterialItem gemItem,ParticleSystem materialPar)
    {
        yield return new WaitForSeconds(delayTime);

        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(materialPar, false);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(materialPar);
        HKAudio.Play("Sound_UI_Item_PutInlay");
        gemItem.SetData(gemData);
        gemItem.NumUiLabel.text = string.Empty;
    }
    //设置选中宝石的各个参数
    public void SetMaterialGemItemData(HKItemDataL _data,int _gemNum,bool showIntoEffect)
    {
        // A null stack closes the panel, and grades 14 and up are refused with a tip.
        gemData=_data;
        if (gemData == null)
        {
            OnClose();
            return;
        }

        if (gemData.grade >= 14)
        {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(("该宝石已经达到最高品质"));
            OnClose();
            return;
        }
        
        autoTipLabel.text = string.Empty;
        foreach (var item in materialItemList)
        {
            item.SetData(null);
        }
        materialGemId = gemData.itemModelId;

        gemNum = _gemNum;
        // Only the first gemNum slots get the gem; with the into effect, slot i fills after
        // (i+1)*0.2 s, so three slots land at 0.2, 0.4 and 0.6 s.
        for (int i = 0; i < materialItemList.Count; i++)
        {
            HKMaterialItem gemItem = materialItemList[i];
            if (i < gemNum)
            {
                if (showIntoEffect)
                {
                    StartCoroutine(DelayMaterialInto((i+1) * 0.2f, gemItem,materialGemIntoList[i]));
                }
                else
                {
                    gemItem.SetData(gemData);
                }
            }
            else
            {
                gemItem.SetData(null);
            }
            
        }

        // Item 9408's name feeds the missing-material tips, and its icon feeds the cost display.
        HKItemDataBase itemBase=  HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(9408);
        materialName = itemBase.name_i18n;
        Table_LevelConsumeModel levelModel = HKSingletonMonoBehaviour<LevelConsumeManager>.GetInstance().GetDataByLevel(gemData.grade);
        if (levelModel.yanmoji == 0)
        {
            expendIcoSp.gameObject.SetActive(false);
        }
        else
        {
             expendIcoSp.gameObject.SetActive(true);
            HKIconManager.SetImage(expendIcoSp, HKAtlasDefine.ITEM_ICON, itemBase.icon, false);
            int havedCount = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(9408);
            // Shows held / needed, with the held count in the warning colour when it falls short.
            expendGoldLabel.text = string.Format("{0}{1}[-][2fdcd6] / [-][c7e8ef]{2}[-]", levelModel.yanmoji>havedCount?"[aa1236]":"[c7e8ef]", havedCount , levelModel.yanmoji);
        }

       
        // The preview is the next stone of the same child kind; with no next stone the buttons
        // stay hidden.
        HKItemDataBase previewDataBase= HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().getNextStoneByGradeAndChildKind(gemData.grade, gemData.itemModel.child_kind);
        previewGemItem.SetData(null);
        if (previewDataBase != null)
        {

            if (showIntoEffect)
            {
                showPar = true;
                // The preview appears after (slot count + 2) * 0.2 s, e.g. 1.0 s with three slots,
                // so after the last slot has filled; CheckAutoResult runs only then because its
                // tip reads the preview data, and showPar clears.
                vp_Timer.In((materialItemList.Count +2)* 0.2f,delegate() {
                    HKItemDataL dataL = new HKItemDataL();
                    dataL.itemModelId = previewDataBase.id;
                    dataL.itemModel = previewDataBase;
                    dataL.grade = (byte)previewDataBase.grade;
                    // The icon is made transparent before the breathing effect is played on it.
                    previewGemItem.itemIco.alpha = 0f;
                    previewGemItem.SetData(dataL);
                    HKAudio.Play("Sound_UI_Item_PutInlay");
                    breathEffect.PlayEffect(previewGemItem.itemIco.gameObject);
                    autoBtn.gameObject.SetActive(true);
                    startBtn.gameObject.SetActive(true);
                    previewGemItem.NumUiLabel.text = string.Empty;
                    CheckAutoResult();
                    showPar = false;
                });
            }
            else
            {
                HKItemDataL dataL = new HKItemDataL();
                dataL.itemModelId = previewDataBase.id;
                dataL.itemModel = previewDataBase;
                dataL.grade = (byte)previewDataBase.grade;
                previewGemItem.SetData(dataL);
                breathEffect.StopEffect();
                HKAudio.Play("Sound_UI_Item_PutInlay");
                startBtn.gameObject.SetActive(true);
                autoBtn.gameObject.SetActive(true);
                previewGemItem.NumUiLabel.text = string.Empty;
                CheckAutoResult();
                showPar = false;
            }
        }
        

    }
    /// <summary>
    /// Empties every slot and label and forgets the stack. StopAllCoroutines cancels pending
    /// DelayMaterialInto and DelayMakeSuccess runs, but vp_Timer callbacks are not started through
    /// StartCoroutine here, so this call does not cancel them.
    /// </summary>
    public void ClearData()
    {
        previewGemItem.SetData(null);
        foreach (var item in materialItemList)
        {
            item.SetData(null);
        }
       autoTipLabel.text = string.Empty;
        stoneNumLabel.text = string.Empty;
        gemData = null;
        materialGemId = 0;
        StopAllCoroutines();
    }

    public void Refresh(HKItemDataL _itemData)
    {
        // Acts only on an item whose id equals the preview stone's, and only once per id until a
        // button resets lastTipId.
        if (previewGemItem == null)
        {
            return;
        }
        if (_itemData == null)
        {
            return;
        }
        if (previewGemItem.data == null)
        {
            return;
        }

        if (_itemData.itemModelId != previewGemItem.data.itemModelId)
        {
            return;
        }

        if (lastTipId==_itemData.itemModelId)
        {
            return;
        }
        lastTipId=_itemData.itemModelId;

      string coloredName=  HKItemDefine.ColoringWidthGradeFontColor_Stone_str(_itemData.itemModel.name_i18n, _itemData.grade);

        // Buttons and cost stay hidden while the success effect runs; the material icons and
        // quality frames are hidden 0.9 s in.
        startBtn.gameObject.SetActive(false);
        autoBtn.gameObject.SetActive(false);
        expendIcoSp.gameObject.SetActive(false);
        vp_Timer.In(0.9f, delegate() {
            for (int i = 0; i < materialItemList.Count; i++)
            {
                materialItemList[i].itemIco.gameObject.SetActive(false);
                materialItemList[i].qualitySp1.gameObject.SetActive(false);
            }
        });
        
        ShowSucceedEffect();
        HKAudio.Play("Sound_UI_Item_Synthesis");
        showPar = true;
        // With the default field values, the result is reported after 1 + 0.5 + 0.5 = 2 s, once
        // the dot and preview effects have played.
        StartCoroutine(DelayMakeSuccess(delayShowDot+dotDuration+0.5f,coloredName));
    }

    IEnumerator DelayMakeSuccess(float delayTime,string tipName)
    {
        yield return new WaitForSeconds(delayTime);
        // A non-zero autoMakeCount marks a batch, so the message states the count and the preview
        // stone's name.
        if (autoMakeCount == 0)
        {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("合成成功，获得{0}宝石", tipName));
        }
        else
        {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("批量合成成功,获得了 [2fdcd6]{0} [-]个【{1}】宝石", autoMakeCount, HKItemDefine.ColoringWidthGradeFontColor_Stone_str(previewGemItem.data.itemModel.name_i18n, (byte)previewGemItem.data.grade)));
        }
      
        showPar = false;
        // Recounts the stack after the merge: fewer than 3 left closes the panel a second later;
        // otherwise the panel reloads with the first stack of that id, unless it was hidden in the
        // meantime.
        int materialNum = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(materialGemId);
        if (materialNum < 3)
        {
            vp_Timer.In(1f, delegate() {
                OnClose();
            });
        }
        else
        {

            vp_Timer.In(1f, delegate() {

                List<HKItemDataL> dataLList = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getItemDataLById(materialGemId);
                if (!gameObject.activeSelf)
                {
                    return;
                }


                if (dataLList == null || dataLList.Count == 0)
                {
                    return;
                }

                this.SetMaterialGemItemData(dataLList[0], materialNum, true);


            });


        }
    }

    /// <summary>
    /// Paths keyed by slot index, and the slot indices still flying; Update consumes both.
    /// </summary>
    Dictionary<int, List<Vector3>> dotPathDict = new Dictionary<int, List<Vector3>>();
    List<int> dotIndexList = new List<int>();
    public void ShowSucceedEffect()
    {
        for (int i = 0; i < materialItemList.Count; i++)
        {
            Transform tran = materialItemList[i].transform;
            dotParList[i].transform.localPosition = tran.localPosition;

        }
        // Resets the dots to their slots and rebuilds one path for each filled slot.
        showPar = true;
        showDotPar = false;
        dotPathDict.Clear();
        dotIndexList.Clear();
        for (int i = 0; i < materialItemList.Count; i++)
        {
            HKMaterialItem item=materialItemList[i];
            if (item.data != null)
            {
                item.NumUiLabel.text = string.Empty;
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(materialParList[i], false);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(materialParList[i]);

                dotIndexList.Add(i);
                dotPathDict.Add(i, GetBezierPath(dotDuration, item.transform.localPosition, previewGemItem.transform.localPosition, pointSp1.transform.localPosition, pointSp2.transform.localPosition));
            }
            
        }

       
        // After delayShowDot, Update starts moving the dots; dotDuration later the preview effect
        // plays and clearing showDotPar stops the movement, whatever points remain.
        vp_Timer.In(delayShowDot, delegate() {
            showDotPar = true;


            for (int i = 0; i < dotIndexList.Count; i++)
            {
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(dotParList[i], false);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(dotParList[i]);
            }

        });
        vp_Timer.In(delayShowDot + dotDuration, delegate()
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(previewGemPar, false);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(previewGemPar);
            showDotPar = false;

        });
    }
    /// <summary>
    /// Builds a Bezier from beginPos through control points point1 and point2 to endPos and samples
    /// it once per expected frame: targetFrameRate 60 and duration 0.5 give 30 points at t = 1/30
    /// up to 1, so t = 0 is skipped. A targetFrameRate of 0 or less, such as Unity's default -1,
    /// yields an empty list, so Update stops that dot on its first frame.
    /// </summary>
    public List<Vector3> GetBezierPath(float duration,Vector3 beginPos,Vector3 endPos, Vector3 point1, Vector3 point2 )
    {
      
        Bezier bezier = new Bezier(beginPos, point1, point2, endPos);

        int FPScount = (int)(Application.targetFrameRate * duration);
        List<Vector3> pathList=new List<Vector3>();
        for (int i = 1; i <= FPScount; i++)
        {
            Vector3 pos = bezier.GetPointAtTime(i / (float)FPScount);
            pathList.Add(pos);
        }
        return pathList;
    }
}
