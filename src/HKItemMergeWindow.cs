/*
 * Runs a window that merges a stack of one material item into the item named by the first entry of
 * its model's merge list. SetData fills the material and preview slots and shows the buttons.
 * OnBtnClick requests either one merge or a batch sized by CheckAutoResult. ShowSucceedEffect then
 * plays a timed chain of particles, with Update moving a dot along a precomputed path.
 * DelayMergeSuccess reports the result and then either reloads the next stack of the same material
 * or closes. The showPar flag blocks clicks while effects are pending, and autoMergeCount decides
 * whether the result message is worded as single or batch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HKItemMergeWindow : HKUIWindowBase 
{
    public UIButton closeBtn;
    public UIButton mergeBtn;
    public UIButton autoMergeBtn;
    public UILabel autoTipLabel;
    public UILabel tipLabel2;
    public HKMaterialItem materialItem;
    public HKMaterialItem previewItem;
    public UILabel materialNumLabel;
    public UISprite pointSp1,pointSp2;
    public ParticleSystem dotPar,materialPar,materialIntoPar,previewPar,previewIntoPar;
    /// <summary>
    /// Batch size. The merge button sets it to 0 for a single merge, CheckAutoResult sets it to the
    /// batch size, and DelayMergeSuccess reads it to choose its message.
    /// </summary>
    int autoMergeCount = 0;


    /// <summary>
    /// Stack count captured by SetData and compared against the merge ratio; after a merge it is
    /// refreshed only when SetData runs again.
    /// </summary>
    private int materialNum;
    private HKItemDataL materialData;
    /// <summary>
    /// Model id kept so DelayMergeSuccess can re-read the bag count and reload the same material
    /// after a merge.
    /// </summary>
    private int materialId;
    private HKBreatheEffect breathEffect;
    private string materialName = string.Empty;
    /// <summary>
    /// Queue of dot positions; Update removes one point per frame until the queue is empty.
    /// </summary>
    private List<Vector3> dotPathList = new List<Vector3>(); 
    private bool showDotPar = false;
    /// <summary>
    /// True while an entry or success effect is still pending; OnBtnClick ignores every button
    /// while it is set.
    /// </summary>
    private bool showPar;
    public float delayShowDot = 1;
    /// <summary>
    /// Seconds the dot travels; GetBezierPath also uses it to decide how many path points to make.
    /// </summary>
    public float dotDuration = 0.5f;
    
    void Awake ()
    {
        // The action buttons stay hidden until SetData finds a valid merge target. All three
        // buttons share OnBtnClick, which tells them apart through UIButton.current.
        autoMergeBtn.gameObject.SetActive(false);

        previewItem.SetData(null);
        materialItem.SetData(null);
        mergeBtn.gameObject.SetActive (false);
        autoMergeBtn.gameObject.SetActive(false);
        EventDelegate.Add(mergeBtn.onClick, OnBtnClick);
        EventDelegate.Add(autoMergeBtn.onClick, OnBtnClick);
        EventDelegate.Add(closeBtn.onClick, OnBtnClick);
        // StopAllCoroutines here drops a pending DelayMaterialInto or DelayMergeSuccess started on
        // this component.
        ClearData ();       
    }

    public void ClearData()
    {
        previewItem.SetData(null);
        materialItem.SetData(null);
        autoTipLabel.text = string.Empty;
        materialNumLabel.text = string.Empty;
        materialData = null;
        materialId = 0;
        StopAllCoroutines();
    }

    void Start()
    {
        // The breathing effect is added to the preview object once and reused for every later
        // SetData.
        if (null==breathEffect)
            breathEffect = previewItem.gameObject.AddComponent<HKBreatheEffect>();
    }

    void Update()
    {
        // A path of N points takes N frames, for example 30 frames at a target of 60 fps with
        // dotDuration 0.5. When the queue runs out, the dot effect is stopped and the flag is
        // cleared.
        if (showDotPar)
        {
            if(dotPathList.Count==0)
            {
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(dotPar, false);
                showDotPar = false;
                return;
            }
            dotPar.transform.localPosition = dotPathList[0];
            dotPathList.RemoveAt(0);
        }
    }

    private void OnClose(object obj = null)
    {
        ClearData ();
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.ItemMergeWindow);
    }

    void OnBtnClick()
    {
        // Blocks input while an effect is still running, so a second request cannot be sent
        // mid-animation.
        if (showPar)
            return;
        UIButton tempButton = UIButton.current;
        if(tempButton==mergeBtn)
        {
            // Zeroing the batch count makes DelayMergeSuccess show the single-merge message; the
            // request asks for quantity 1.
            autoMergeCount = 0;
            breathEffect.StopEffect();
            mergeBtn.gameObject.SetActive(false);
            autoMergeBtn.gameObject.SetActive(false);
            HKRequestManager.getInstance().ReqItemMerge(materialData.itemModelId, previewItem.data.itemModelId, 1);
        }else if(tempButton==autoMergeBtn)
        {
            // Key is the result item id and Value is the number of materials per result. A stack
            // below Value only shows a warning and leaves the buttons visible.
            var first = materialData.itemModel.itemMergeList[0];
            if (materialNum < first.Value){
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("至少需要[c7e8ef]{0}[-]个{1}才能合成", first.Value, HKItemDefine.ColoringWidthGradeFontColor_str(materialData.itemModel.name_i18n, materialData.grade)));
                return;
            }
            breathEffect.StopEffect();
            mergeBtn.gameObject.SetActive(false);
            autoMergeBtn.gameObject.SetActive(false);
            materialItem.NumUiLabel.text = materialItem.data.num + string.Empty;
            previewItem.NumUiLabel.text = autoMergeCount + string.Empty;
            // The ids are copied into locals before the one-second delay, but autoMergeCount is
            // read only when the delayed request fires.
            int mergeMaterialId = materialData.itemModelId;
            int mergePreviewId = previewItem.data.itemModelId;
            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1, () => {
                HKRequestManager.getInstance().ReqItemMerge(mergeMaterialId, mergePreviewId, autoMergeCount);
            });
        }else if(tempButton==closeBtn)
        {
            OnClose(null);
        }
    }
    /// <summary>
    /// A null item or an item with no merge entry closes the window. With showIntoEffect, the
    /// material slot fills after 0.2 s and the preview after 0.4 s, and showPar stays true until
    /// then to block clicks. Without it, both slots fill immediately.
    /// </summary>
    public void SetData(HKItemDataL _data,bool showIntoEffect)
    {
        materialData = _data;
        if (materialData == null||materialData.itemModel.itemMergeList.Count==0)
        {
            OnClose();
            return;
        }
        materialNum = materialData.num;
        materialId = materialData.itemModelId;

        tipLabel2.text = string.Empty;
        autoTipLabel.text = string.Empty;
        if (showIntoEffect)
            StartCoroutine(DelayMaterialInto(0.2f, materialItem, materialIntoPar));
        else
            materialItem.SetData(materialData);
        var first = materialData.itemModel.itemMergeList[0];
        // If the result id has no base data, the preview slot stays empty, the buttons stay hidden
        // and the ratio tip stays blank.
        HKItemDataBase previewDataBase = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(first.Key);
        previewItem.SetData(null);
        if (previewDataBase != null)
        {
            if (showIntoEffect)
            {
                showPar = true;
                vp_Timer.In(0.4f, () =>
                {
                    // Preview data is built from the base model only, with no count, so its number
                    // label is cleared below.
                    HKItemDataL previewData = new HKItemDataL();
                    previewData.itemModelId = previewDataBase.id;
                    previewData.itemModel = previewDataBase;
                    previewData.grade = (byte)previewDataBase.grade;
                    // The icon is made transparent before the breathing effect is started on it.
                    previewItem.itemIco.alpha = 0;
                    previewItem.SetData(previewData);
                    HKAudio.Play("Sound_UI_Item_PutInlay");
                    breathEffect.PlayEffect(previewItem.itemIco.gameObject);
                    mergeBtn.gameObject.SetActive(true);
                    autoMergeBtn.gameObject.SetActive(true);
                    previewItem.NumUiLabel.text = string.Empty;
                    CheckAutoResult();
                    showPar = false;
                });
            }else
            {
                HKItemDataL previewData = new HKItemDataL();
                previewData.itemModelId = previewDataBase.id;
                previewData.itemModel = previewDataBase;
                previewData.grade = (byte)previewDataBase.grade;
                previewItem.SetData(previewData);
                breathEffect.StopEffect();
                HKAudio.Play("Sound_UI_Item_PutInlay");
                mergeBtn.gameObject.SetActive(true);
                autoMergeBtn.gameObject.SetActive(true);
                previewItem.NumUiLabel.text = string.Empty;
                CheckAutoResult();
                showPar = false;
            }
            string materialName = HKItemDefine.ColoringWidthGradeFontColor_str(materialData.itemModel.name_i18n, (byte)materialData.itemModel.grade);
            string previewName = HKItemDefine.ColoringWidthGradeFontColor_str(previewDataBase.name_i18n, (byte)previewDataBase.grade);
            // The ratio tip reads, for example, "every 3 X can make one Y", with the count taken
            // from the merge entry's Value.
            tipLabel2.text = string.Format("[7eadb8]每[2fdcd6]{0}[-]个{1}可以合成一个{2}[-]", first.Value, materialName, previewName);
        }
    }

    /// <summary>
    /// Waits before filling the given slot, so the entry particle and sound line up with the item
    /// appearing. PlayUIEffect is called with false and then true.
    /// </summary>
    private IEnumerator DelayMaterialInto(float delayTime,HKMaterialItem gemItem,ParticleSystem materialPar)
    {
        yield return new WaitForSeconds(delayTime);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(materialPar, false);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(materialPar, true);
        HKAudio.Play("Sound_UI_Item_PutInlay");
        gemItem.SetData(materialData);
        gemItem.NumUiLabel.text = string.Empty;
    }
    private void CheckAutoResult()
    {
        autoMergeCount = 0;
        var first = materialData.itemModel.itemMergeList[0];
        // Batch size is floor(stack / ratio); for example, 10 materials at 3 each give 3. A result
        // of 0 sends a tip and returns, leaving autoTipLabel as SetData cleared it.
        autoMergeCount = Mathf.FloorToInt((float)materialNum / first.Value);
        if (autoMergeCount == 0)
        {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("至少需要[77e8ef]3[-]颗才能合成");
            return;
        }
        autoTipLabel.text = string.Format("[7eadb8]背包剩余: {0} *[2fdcd6]{1}[-][-]", HKItemDefine.ColoringWidthGradeFontColor_str(materialData.itemModel.name_i18n, materialData.grade), materialNum);
        string previewName = HKItemDefine.ColoringWidthGradeFontColor_str(previewItem.data.itemModel.name_i18n, (byte)previewItem.data.itemModel.grade);
        autoTipLabel.text += "         " + string.Format("[7eadb8]当前可批量合成 [2fdcd6]{0} [-]个 {1}[-]", autoMergeCount, previewName);
    }
    /// <summary>
    /// With the defaults (delayShowDot 1, dotDuration 0.5), the timeline is: the material particle
    /// and sound at 0 s, the dot starts at 1.0 s, the preview particle at 1.5 s, and the result
    /// message at 2.0 s.
    /// </summary>
    public void ShowSucceedEffect(int resultId, int resultNum)
    {
        HKItemDataBase itemData = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(resultId);
        dotPar.transform.localPosition = materialItem.transform.localPosition;
        showPar = true;
        showDotPar = false;
        // The old path is cleared, so if the material slot is empty no new path is built and
        // Update ends the dot effect at once.
        dotPathList.Clear();
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(materialPar, false);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(materialPar, true);
        if (materialItem.data != null)
        {
            materialItem.NumUiLabel.text = string.Empty;
            dotPathList = GetBezierPath(dotDuration, materialItem.transform.localPosition, previewItem.transform.localPosition, pointSp1.transform.localPosition, pointSp2.transform.localPosition);
        }
        vp_Timer.In(delayShowDot, () => {
            showDotPar = true;
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(dotPar, false);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(dotPar, true);
        });
        vp_Timer.In(delayShowDot+ dotDuration, () => {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(previewPar, false);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(previewPar, true);
            // Clearing the flag here stops the dot even if points remain, for example when frames
            // run slower than the target rate.
            showDotPar = false;
        });
        HKAudio.Play("Sound_UI_Item_Synthesis");
        showPar = true;
        string tipName = HKItemDefine.ColoringWidthGradeFontColor_str(itemData.name_i18n, (byte)itemData.grade);
        StartCoroutine(DelayMergeSuccess(delayShowDot + dotDuration+0.5f,tipName));
    }

    private IEnumerator DelayMergeSuccess(float delayTime,string tipName)
    {
        yield return new WaitForSeconds(delayTime);
        // The message wording follows autoMergeCount: 0 gives the single message, otherwise the
        // batch count is named.
        if(autoMergeCount==0)
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("合成成功,获得{0}", tipName));
        else
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("批量合成成功,获得了 [2fdcd6]{0} [-]个【{1}】", autoMergeCount,HKItemDefine.ColoringWidthGradeFontColor_str(previewItem.data.itemModel.name_i18n,previewItem.data.grade)));
        showPar = false;
        // This local is the live bag total for the material; the field of the same name keeps its
        // old value until SetData runs.
        int materialNum = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(materialId);
        KeyValuePair<int, int> tempPair;
        tempPair = materialData.itemModel.itemMergeList[0];
        // After one second, the window closes if too few materials remain for another merge.
        // Otherwise it reloads the first remaining stack with the entry effect, skipping this when
        // the window is inactive or no stack is found.
        if(materialNum<tempPair.Value)
        {
            vp_Timer.In(1, () =>
            {
                OnClose();
            });
        }else
        {
            vp_Timer.In(1, () =>
            {
                List<HKItemDataL> tempList = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getItemDataLById(materialId);
                if (!gameObject.activeSelf || tempList ==null|| tempList.Count==0)
                    return;
                SetData(tempList[0], true);
            });
        }       
    }
    
    /// <summary>
    /// Builds the curve from beginPos, the two control points and endPos, then samples it at t =
    /// i/N for i from 1 to N, where N is targetFrameRate × duration truncated. This gives one point
    /// per frame at the target rate. If the product is below 1, for example when no target frame
    /// rate is set, the list is empty.
    /// </summary>
    public List<Vector3> GetBezierPath(float duration, Vector3 beginPos, Vector3 endPos, Vector3 point1,Vector3 point2)
    {
        Bezier curve = new Bezier(beginPos, point1,point2, endPos);
        int totalFrams = (int)(Application.targetFrameRate * duration);
        List<Vector3> pathList = new List<Vector3>();
        for (int i = 1; i <= totalFrams; i++)
        {
            pathList.Add(curve.GetPointAtTime((float)i / (float)totalFrams));
        }
        return pathList;
    }
}
