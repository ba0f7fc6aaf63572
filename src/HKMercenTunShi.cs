/*
 * Runs the mercenary panel where material mercenaries or items are fed to one mercenary to raise
 * its level. SetData shows the main mercenary and registers it as tunshi_Mercen in the
 * HKMercenNetData singleton. That singleton's upGradeMaterialList is the shared material list:
 * auto placement fills it, clicks on filled slots remove from it, ClearData empties it, and the
 * start button sends it with MercenIntensity. Preview results come back through SetPreviewData,
 * which redraws the experience bar and stat gains. A finished upgrade arrives in Refresh, which
 * plays the particle sequence and reloads the panel, while Update moves flying dot particles along
 * Bezier paths.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HKMercenTunShi : MonoBehaviour
{
    /// <summary>
    /// 打开吞噬材料窗口事件
    /// </summary>
    private const int EVENT_OPEN_TUNSHI_MATERIAL = 1070;
    /// <summary>
    /// 材料最大数量
    /// </summary>
    private const int MAX_MATERIAL_NUM = 6;

    public Transform leftContainer;
    /// <summary>
    /// 佣兵信息
    /// </summary>
    public MercenSimpleItem mainMercen;
    /// <summary>
    /// 经验条
    /// </summary>
    public UIProgressBar progress;
    /// <summary>
    /// 经验条文本 当前值/最大值
    /// </summary>
    public UILabel labelProgress;
    /// <summary>
    /// 经验条增加的经验
    /// </summary>
    public UISprite spriteAddEXP;
    /// <summary>
    /// 当前等级
    /// </summary>
    public UILabel lvNowLabel;
    /// <summary>
    /// 预览等级
    /// </summary>
    public UILabel lvPreviewLabel;
    /// <summary>
    /// 预览后的等级
    /// </summary>
    public int lvPreview = 0;
    /// <summary>
    /// 生命值
    /// </summary>
    public UILabel max_hp;
    /// <summary>
    /// 攻击
    /// </summary>
    public UILabel attack;
    /// <summary>
    /// 防御
    /// </summary>
    public UILabel defence;
    /// <summary>
    /// 暴击
    /// </summary>
    public UILabel crt;
    /// <summary>
    /// 暴击抗性
    /// </summary>
    public UILabel crt_resistance;
    /// <summary>
    /// 暴击加成
    /// </summary>
    public UILabel crt_magnification;
    /// <summary>
    /// 暴击减免
    /// </summary>
    public UILabel crt_magnification_reduction;

    /// <summary>
    /// 生命值 增加值
    /// </summary>
    public UILabel add_max_hp;
    /// <summary>
    /// 攻击 增加值
    /// </summary>
    public UILabel add_attack;
    /// <summary>
    /// 防御 增加值
    /// </summary>
    public UILabel add_defence;
    /// <summary>
    /// 暴击 增加值
    /// </summary>
    public UILabel add_crt;
    /// <summary>
    /// 暴击抗性 增加值
    /// </summary>
    public UILabel add_crt_resistance;
    /// <summary>
    /// 暴击加成 增加值
    /// </summary>
    public UILabel add_crt_magnification;
    /// <summary>
    /// 暴击减免 增加值
    /// </summary>
    public UILabel add_crt_magnification_reduction;
    /// <summary>
    /// 材料list
    /// </summary>
    public List<HKMercenAndItemShow> materialItemList;
    /// <summary>
    /// 开始按钮
    /// </summary>
    public UIButton startBtn;
    /// <summary>
    /// 自动放置按钮
    /// </summary>
    public UIButton autoInlayBtn;

    /// <summary>
    /// The mercenary being fed. SetData also copies it into tunshi_Mercen, and SetPreviewData
    /// ignores results whose id differs from it.
    /// </summary>
    public HKMercenBaseData data;

    /// <summary>
    /// Control points of the cubic Bezier curve that each flying dot follows from its material slot
    /// to the main mercenary.
    /// </summary>
    public UISprite pointSp1;
    public UISprite pointSp2;
    /// <summary>
    /// 飞舞点 特效 list
    /// </summary>
    public List<ParticleSystem> dotParList;
    /// <summary>
    /// 材料爆炸时的特效 list
    /// </summary>
    public List<ParticleSystem> materialParList;
    /// <summary>
    /// For each material slot index, holds the remaining positions of that slot's dot path;
    /// dotIndexList holds the indices still moving, and Update consumes one position per frame.
    /// </summary>
    private Dictionary<int, List<Vector3>> dotPathDict = new Dictionary<int, List<Vector3>>();
    private List<int> dotIndexList = new List<int>();
    /// <summary>
    /// Seconds from ShowSucceedEffect until the dots start, then how long they fly; dotDuration
    /// also sets how many path points GetBezierPath makes.
    /// </summary>
    public float delayShowDot = 1;
    public float dotDuration = 0.5f;
    /// <summary>
    /// 主角身上强化出发的特效 list
    /// </summary>
    public List<ParticleSystem> materialIntoList;
    /// <summary>
    /// 强化成功时佣兵出发的特效
    /// </summary>
    public ParticleSystem growupEquipPar;
    /// <summary>
    /// The breathe effects are added once here. SetPreviewData calls them without null checks, so
    /// it relies on Start having run, while ClearData checks for null because OpenWin or SetData
    /// can call it earlier.
    /// </summary>
    void Start()
    {
        EventDelegate.Add(startBtn.onClick, OnBtnClick);
        EventDelegate.Add(autoInlayBtn.onClick, OnBtnClick);
        for (int i = 0; i < materialItemList.Count; i++)
        {
            // Slot clicks go to the overload that receives the clicked HKMercenAndItemShow.
            materialItemList[i].OnItemClick = OnMaterialItemClick;
        }

        if (breathEffect == null)
        {
            breathEffect = progress.foregroundWidget.gameObject.AddComponent<HKBreatheEffect>();
            breathEffect.durationAlpha = 1.4f;
            breathEffect.maxAlpha = 0.5f;
        }
        if(breathEffectAddExp == null)
        {
            breathEffectAddExp = spriteAddEXP.gameObject.AddComponent<HKBreatheEffect>();
            breathEffectAddExp.durationAlpha = 1.4f;
            breathEffectAddExp.maxAlpha = 0.5f;
        }
    }
    private HKBreatheEffect breathEffect;
    private HKBreatheEffect breathEffectAddExp;
    /// <summary>
    /// showDotPar gates Update: it turns true delayShowDot seconds after ShowSucceedEffect and
    /// false again dotDuration seconds later.
    /// </summary>
    private bool showDotPar = false;
    private bool showPar = false;
    private void Update()
    {
        
        // Each frame, every moving dot jumps to the first remaining path point, which is then
        // removed. A dot whose path is empty gets PlayUIEffect with false and leaves both
        // collections, and i steps back so the element shifted into slot i is not skipped.
        if (showDotPar && dotIndexList.Count > 0)
        {
            List<Vector3> list;
            for (var i = 0; i < dotIndexList.Count; i++)
            {
                list = dotPathDict[dotIndexList[i]];
                if (list.Count == 0)
                {
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(dotParList[dotIndexList[i]], false);
                    dotPathDict.Remove(dotIndexList[i]);
                    dotIndexList.RemoveAt(i);
                    i--;
                    continue;
                }
                dotParList[dotIndexList[i]].transform.localPosition = list[0];
                list.RemoveAt(0);
            }
        }
    }


    /// <summary>
    /// Resets the panel to idle: the auto-place button shows, the start button is hidden, the slots
    /// are emptied and the shared material list is cleared.
    /// </summary>
    public void OpenWin()
    {           
        SetAutoInlay(true);
        ClearData();
    }

    /// <summary>
    /// 设置 开始按钮和自动放置按钮显示
    /// </summary>
    /// <param name="b">true 自动放置按钮显示 false 开始按钮显示</param>
    private void SetAutoInlay(bool b)
    {
        //自动放置按钮
        autoInlayBtn.gameObject.SetActive(b);
        //開始按钮
        startBtn.gameObject.SetActive(!b);
    }

    private void OnBtnClick()
    {
        UIButton uiButton = UIButton.current;
        if (uiButton == startBtn)
        {
            //开始
            List<HKMercenAndItemModel> list = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().upGradeMaterialList;
            // An empty shared list leaves nothing to send, so the click does nothing.
            if (list.Count == 0)
            {
                return;
            }

            //预览等级如果大于角色等级 禁止此操作
            if (lvPreview > HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.level)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("佣兵等级不能超过角色等级", false);
                return;
            }

            // The waiting window opens before the request; no method in this class closes it.
            HKSingletonMonoBehaviour<HKWaittingWindowTools>.GetInstance().openWaittingWindow();
            HKRequestManager.getInstance().MercenIntensity(data.id, list);
        }
        else if (uiButton == autoInlayBtn)
        {
            // The slots are emptied first so that AutoInlay's SetMaterials starts from blank
            // slots, even if AutoInlay returns early.
            SetDefaultItems();
            //自动放置材料
            AutoInlay();
        }
    }
    /// <summary>
    /// Rebuilds the shared list from scratch. It is cleared before the VerifyUpGradeForNum check,
    /// so a failed check leaves it empty. The main mercenary is taken out of the
    /// GetTunShiMercenList candidates, so it cannot be chosen as its own material. A non-empty
    /// result replaces upGradeMaterialList, triggers a preview request for tunshi_Mercen, and is
    /// shown by SetMaterials with no delay.
    /// </summary>
    private void AutoInlay()
    {
        HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().upGradeMaterialList.Clear();
        if (!HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().VerifyUpGradeForNum()) return;

        List<HKMercenBaseData> list = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetTunShiMercenList();
        if (list.Contains(data))
        {
            list.Remove(data);
        }

        // The message appears only when VerifyUpGradeForItemNum fails and no candidate mercenary
        // is left; otherwise GetTunShiList decides what goes in.
        if (!HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().VerifyUpGradeForItemNum() && list.Count == 0)
        {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("没有满足自动添加的佣兵，请手动添加", false);
            return;
        }

        List<HKMercenAndItemModel> autoList = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetTunShiList(data, list);
        if (autoList.Count == 0) return;
        HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().upGradeMaterialList = autoList;
        int count = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().upGradeMaterialList.Count;
        autoInlayBtn.gameObject.SetActive(count == 0);
        if (count > 0)
        {
            HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().MercenUpdatePreview(HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().tunshi_Mercen.id, HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().upGradeMaterialList);
        }
        SetMaterials(0);
    }
   

    /// <summary>
    /// ClearData runs first, and tunshi_Mercen is written even for null, so null leaves an emptied
    /// panel with no main mercenary. The preview label shows one level above the current one until
    /// SetPreviewData replaces it. The bar shows exp / nextExp, so 40 of 160 gives 0.25.
    /// </summary>
    public void SetData(HKMercenBaseData _data)
    {
        ClearData();
        data = _data;
        HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().tunshi_Mercen = data;
        if (data == null)
        {
            return;
        }
        mainMercen.SetData(data);
        HKMercenModel model = data.model;
   
        max_hp.text = data.hp.ToString();
        attack.text = data.attack.ToString();
        defence.text = data.defense.ToString();

        //重置当前等级和预览等级
        lvNowLabel.text = "[7eabd8]Lv.[c7e8ef]" + data.level;
        lvPreviewLabel.text = "[7eabd8]Lv.[c7e8ef]" + (data.level + 1);

        //重置经验条
        progress.value = (float)_data.exp / _data.nextExp;
        labelProgress.text = string.Format("[c7e8ef]{0}[7eadb8] / [-]{1}[-]", _data.exp, _data.nextExp);
    }

    /// <summary>
    /// Applies a preview result only for the mercenary whose id is _id. The three branches cover a
    /// level gain, an experience gain within the same level, or neither.
    /// </summary>
    public void SetPreviewData(int _id,int _level, int _expNow, int _expMax)
    {
        if (data.id != _id) return;
        lvNowLabel.text = "[5F7477]Lv.[C6E7EC]" + data.level;
        lvPreviewLabel.text = "[5F7477]Lv.[C6E7EC]" + _level;
        lvPreview = _level;
        //计算经验条
        if (data.level < _level)
        {
            // On a level gain, the bar switches to the preview level's own progress, and the whole
            // foreground pulses instead of the added-experience overlay. Example: level 5
            // previewing 7 with 30 of 120 shows 0.25 and 30/120.
            progress.value = (float)_expNow / _expMax;
            labelProgress.text = string.Format("[c7e8ef]{0}[7eadb8]/[-]{1}[-]", _expNow, _expMax);
            spriteAddEXP.gameObject.SetActive(false);
            breathEffectAddExp.StopEffect();
            breathEffect.PlayEffect(progress.foregroundWidget.gameObject);
        }
        else if (data.level == _level && data.exp < _expNow)
        {
            // At the same level with more experience, the bar keeps the current value and the
            // overlay shows the previewed fill. The overlay's width is _expNow / _expMax of the
            // foreground width, so 60 of 200 on a 300-pixel bar gives 90.
            progress.value = (float)data.exp / data.nextExp;
            labelProgress.text = string.Format("[c7e8ef]{0}[7eadb8]/[-]{1}[-]", data.exp, data.nextExp);
            breathEffect.StopEffect();
            progress.foregroundWidget.alpha = 1;
            spriteAddEXP.width = (int)(((float)_expNow / _expMax) * progress.foregroundWidget.width);
            spriteAddEXP.gameObject.SetActive(true);
            breathEffectAddExp.PlayEffect(spriteAddEXP.gameObject);
        }
        else
        {
            // No gain: both pulses stop and the foreground alpha is set back to 1.
            breathEffect.StopEffect();
            progress.foregroundWidget.alpha = 1;
            breathEffectAddExp.StopEffect();                   
        }

        //计算属性值
        int value = _level - data.level;
        // Each stat gain is the model's per-level value times the level difference, rounded down.
        // In the same-level case the difference is 0, so each label shows +0. Only HP, attack and
        // defence are filled.
        HKMercenModel model = data.model;
        add_max_hp.text = string.Format("+{0}", Mathf.FloorToInt(model.add_hp * value));
        add_attack.text = string.Format("+{0}", Mathf.FloorToInt(model.add_attack * value));
        add_defence.text = string.Format("+{0}", Mathf.FloorToInt(model.add_defence * value));
    }

    /// <summary>
    /// Acts only on a result for the mercenary shown in mainMercen. ShowSucceedEffect must run
    /// before SetData, because it reads the slots' currData to choose which materials explode, and
    /// SetData empties the slots. Here SetData runs 0.9 seconds later, inside the timer callback.
    /// </summary>
    public void Refresh(HKMercenBaseData _itemData)
    {
        if (mainMercen.data == null || _itemData == null || mainMercen.data.id != _itemData.id) return;
        startBtn.gameObject.SetActive(false);
        ShowSucceedEffect();
        HKAudio.Play("Sound_UI_Mercen_AddExp");
        vp_Timer.In(0.9f, () =>
        {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("升级成功", false);
            showPar = false;
            SetData(_itemData);
            //自动放置按钮
            autoInlayBtn.gameObject.SetActive(true);
        });
    }

    /// <summary>
    /// An empty slot opens the material window if VerifyUpGradeForNum allows it. A filled slot
    /// returns its material: the material is removed from the shared list and the slot is emptied.
    /// Removing the last one resets the whole panel; otherwise a new preview is requested for the
    /// remaining list.
    /// </summary>
    private void OnMaterialItemClick(HKMercenAndItemShow _item)
    {
        if (_item.currData == null)
        {
            if (!HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().VerifyUpGradeForNum()) return;
            //打开材料列表窗口
            HKEventSystem.getInstance().broadcastEvent(EVENT_OPEN_TUNSHI_MATERIAL, 2, MAX_MATERIAL_NUM);
        }
        else
        {
            //清除 HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().upGradeMaterialList对应的元素
            List<HKMercenAndItemModel> list = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().upGradeMaterialList;
            if (list.Contains(_item.currData))
            {
                list.Remove(_item.currData);
            }
            _item.SetData(null);

            if (list.Count == 0)
            {
                ClearData();
                SetAutoInlay(true);
                // SetData calls ClearData again and redraws the mercenary's base values, which
                // drops the preview.
                SetData(data);
               
            }
            else
            {
                //设置预览值
                HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().MercenUpdatePreview(HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().tunshi_Mercen.id, list);
            }
        }
    }
    /// <summary>
    /// After delayTime, fills the slots in order from the shared list and empties the rest. Each
    /// filled slot appears on its own timer, (i + 1) × 0.2 s later, so three materials appear at
    /// 0.2, 0.4 and 0.6 s. Only the last one swaps the auto-place button for the start button.
    /// materialIntoList needs an entry for every filled slot index.
    /// </summary>
    public void SetMaterials(float delayTime = 0)
    {
        vp_Timer.In(delayTime, () =>
        {
            List<HKMercenAndItemModel> list = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().upGradeMaterialList;
            if (list.Count == 0)
            {
                //自动放置按钮
                autoInlayBtn.gameObject.SetActive(true);
                return;
            }
            //遍历显示材料
            for (int i = 0; i < materialItemList.Count; i++)
            {
                if (i < list.Count)
                {
                    SetItemData((i + 1) * 0.2f, materialItemList[i], list[i], materialIntoList[i], (i + 1) == list.Count);
                }
                else
                {
                    materialItemList[i].SetData(null);
                }
            }
            if (list.Count > 0)
            {
                //自动放置按钮
                autoInlayBtn.gameObject.SetActive(false);
            }
        });
    }
    /// <summary>
    /// Sets the slot, plays the add sound, then calls PlayUIEffect on the slot's particle with
    /// false and then true.
    /// </summary>
    private void SetItemData(float delayTime, HKMercenAndItemShow _item, HKMercenAndItemModel _data, ParticleSystem _particle, bool lastItem = false)
    {
        vp_Timer.In(delayTime, () =>
        {
            _item.SetData(_data);
            HKAudio.Play("Sound_UI_Mercen_AddItem");
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(_particle, false);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(_particle, true);
            if (lastItem)
            {
                //开始按钮
                SetAutoInlay(false);
            }
        });
    }
    
    /// <summary>
    /// 相当于是放置按钮
    /// </summary>
    private void OnMaterialItemClick()
    {
        HKEventSystem.getInstance().broadcastEvent(EVENT_OPEN_TUNSHI_MATERIAL, 2, MAX_MATERIAL_NUM);
    }
    public void ClearData()
    {
        max_hp.text = string.Empty;
        attack.text = string.Empty;
        defence.text = string.Empty;
        crt.text = string.Empty;
        crt_resistance.text = string.Empty;
        crt_magnification.text = string.Empty;
        crt_magnification_reduction.text = string.Empty;

        add_max_hp.text = string.Empty;
        add_attack.text = string.Empty;
        add_defence.text = string.Empty;
        add_crt.text = string.Empty;
        add_crt_resistance.text = string.Empty;
        add_crt_magnification.text = string.Empty;
        add_crt_magnification_reduction.text = string.Empty;
        SetDefaultItems();
        if (breathEffect != null)
        {
            breathEffect.StopEffect();
        }
        progress.foregroundWidget.alpha = 1;
        spriteAddEXP.gameObject.SetActive(false);
        if(breathEffectAddExp != null)
        {
            breathEffectAddExp.StopEffect();
        }      
        HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().upGradeMaterialList.Clear();
    }

    /// <summary>
    /// Hides the start button and empties every slot; unlike ClearData, it leaves the shared list
    /// as it is.
    /// </summary>
    public void SetDefaultItems()
    {
        startBtn.gameObject.SetActive(false);
        for (int i = 0; i < materialItemList.Count; i++)
        {
            materialItemList[i].SetData(null);
        }
    }
    /// <summary>
    /// 闪光效果
    /// </summary>
    public void ShowSucceedEffect()
    {
        // Every dot particle is first placed on its slot's position. Then each slot holding a
        // material plays its burst particle and gets a Bezier path to the main mercenary. With the
        // default timings, the dots start at 1 s, Update moves them until their paths run out, and
        // at 1.5 s the growth particle plays and showDotPar turns off. dotParList and
        // materialParList need at least as many entries as materialItemList.
        Transform transform;
        for (var i = 0; i < materialItemList.Count; i++)
        {
            transform = materialItemList[i].transform;
            dotParList[i].transform.localPosition = transform.localPosition;
        }
        showPar = true;
        showDotPar = false;
        dotPathDict.Clear();
        dotIndexList.Clear();
        HKMercenAndItemShow item;
        for (var i = 0; i < materialItemList.Count; i++)
        {
            item = materialItemList[i];
            if (item.currData != null)
            {
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(materialParList[i], false);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(materialParList[i], true);
                dotIndexList.Add(i);
                dotPathDict.Add(i, GetBezierPath(dotDuration, item.transform.localPosition, mainMercen.transform.localPosition, pointSp1.transform.localPosition, pointSp2.transform.localPosition));
            }
        }
        vp_Timer.In(delayShowDot, () =>
        {
            for (int i = 0; i < dotIndexList.Count; i++)
            {
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(dotParList[dotIndexList[i]], false);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(dotParList[dotIndexList[i]], true);
            }
            showDotPar = true;
        });
        vp_Timer.In(delayShowDot + dotDuration, () =>
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(growupEquipPar, false);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(growupEquipPar, true);
            showDotPar = false;
        });
    }

    /// <summary>
    /// Samples the curve at pointCount evenly spaced times, one per frame at the target frame rate,
    /// from 1/pointCount up to 1, so beginPos itself is not in the path. A rate of 60 and 0.5 s
    /// give 30 points. A target frame rate of zero or below gives no points, and Update then ends
    /// that dot on its first frame.
    /// </summary>
    public List<Vector3> GetBezierPath(float duration, Vector3 beginPos, Vector3 endPos,Vector3 point1, Vector3 point2)
    {
        Bezier bezier = new Bezier(beginPos, point1, point2, endPos);
        int pointCount =(int)(Application.targetFrameRate * duration);
        List<Vector3> path = new List<Vector3>();
        for (int i = 1; i <= pointCount; i++)
        {
            path.Add(bezier.GetPointAtTime(i / (float)pointCount));
        }
        return path;
    }


}
