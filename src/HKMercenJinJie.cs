/*
 * Drives a star-upgrade panel for one mercenary. SetData stores the mercenary in
 * HKMercenNetData.jinjie_Mercen, loads the upgrade cost row into starUpModel and fills current
 * stats plus the gains at the next star. Chosen materials live in HKMercenNetData.materialList,
 * which other screens share: AutoInlay fills it, SetMaterials animates it into the slots on
 * timers, and an empty slot broadcasts an event instead. VerifyUpStar checks counts and sends the
 * request. Refresh plays particles that Update moves along Bezier paths, then reloads through
 * SetData after 0.9 s. SetData must run before the buttons are used, since starUpModel comes only
 * from it.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text; 
using System.Linq;

public class HKMercenJinJie : MonoBehaviour
{
	public Transform leftContainer;
    public MercenSimpleItem mainMercen;
    public UILabel lv_Now_Label;
    public UILabel lv_Preview_Label;

    public UILabel attrTitle_Now_Label;
    public UILabel attrValue_Now_Label;
    public UILabel attrTitle_Preview_Label;
    public UILabel attrValue_Preview_Label;
    public UILabel attrValueAdd_Label;

    public UILabel materialMercenNumLabel;
    public UILabel materialHaveMercenNumLabel;
    public UILabel labelMaxLevel;

    public UILabel materialItemNumLabel;
    public UISprite materialItemIcoSp;
    public UISprite materiaItemQuality;
    public UITable materialItemTable;

    /// <summary>
    /// Material slots; SetParticle grows the three particle lists to the same length so slot i uses
    /// particle i.
    /// </summary>
    public List<MercenSimpleItem> materialItemList;

    public UISprite pointSp1;
    public UISprite pointSp2;
    public Transform dotParPartent;

    /// <summary>
    /// Element 0 of each particle list is the template that SetParticle clones for the other slots.
    /// </summary>
    public List<ParticleSystem> dotParList;
    public List<ParticleSystem> materialParList;
    public List<ParticleSystem> materialIntoList;
    //已经升级的特效
    public ParticleSystem growupEquipPar;

    public UIButton startBtn;
    public UIButton autoInlayBtn;

    public HKMercenBaseData data;
    private Table_MercenStarUpgradeModel starUpModel;
    /// <summary>
    /// Keyed by slot index; each list holds the remaining per-frame positions, and Update consumes
    /// them from the front.
    /// </summary>
    private Dictionary<int, List<Vector3>> dotPathDict = new Dictionary<int, List<Vector3>>();
    /// <summary>
    /// Slots whose dot particle is still travelling; Update removes a slot when its path runs out.
    /// </summary>
    private List<int> dotIndexList = new List<int>();

    /// <summary>
    /// Seconds before dots start moving; dotDuration is both their travel time and the basis for
    /// the path length.
    /// </summary>
    public float delayShowDot = 1f;
    public float dotDuration = .5f;
    /// <summary>
    /// Gates Update, so dots move only between the two timers in ShowSucceedEffect.
    /// </summary>
    private bool showDotPar = false; 
    private bool showPar = false; 

    void Awake()
    {
        // Both buttons share one handler, which tells them apart through UIButton.current.
        EventDelegate.Add(startBtn.onClick, OnBtnClick);
        EventDelegate.Add(autoInlayBtn.onClick, OnBtnClick);
        for (int i = 0; i < materialItemList.Count; i++)
        {
            materialItemList[i].OnItemClick = OnMaterialItemClick;
        }
    }

    void Update()
    {
        // Each frame moves every active dot to the next path point; an empty path stops its effect
        // and drops its entry, and i-- keeps the loop on the element that shifted into place.
        if (showDotPar && dotIndexList.Count > 0)
        {
            for (int i = 0; i < dotIndexList.Count; i++)
            {
                var path = dotPathDict[dotIndexList[i]];
                if (path.Count == 0)
                {
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(dotParList[i], false);
                    dotPathDict.Remove(dotIndexList[i]);
                    dotIndexList.RemoveAt(i);
                    i--;
                    continue;
                }
                dotParList[i].transform.localPosition = path[0];
                path.RemoveAt(0);
            }
        }
    }
     
    public void OpenWin()
    {
        // Shows both buttons and empties the slots and the shared material list.
        SetAutoInlay(true);
        ClearData();        
    }

	private void OnBtnClick(){
        HKDebug.Log("开始进阶","g", "HKDEBUG");	

		// NGUI sets UIButton.current while it dispatches onClick, so it identifies the pressed
		// button.
		UIButton btn = UIButton.current;
        if (btn == startBtn)
        {
            VerifyUpStar();
        }
        else if (btn == autoInlayBtn)
        {
            // Slots are emptied first, so AutoInlay animates into empty slots.
            SetDefaultItems();
            AutoInlay();
        }
    }

    private void VerifyUpStar()
    {
        if (!HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().VerifyUpStarForStarGrade(data))
            return;

        // The count must equal mercen_model_num exactly; needing 3 with 2 chosen gives the
        // shortage message, and 4 chosen gives the error message.
        var allMaterial = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().materialList;
        List<int> materialList = new List<int>();
        for (int i = 0; i < allMaterial.Count; i++)
        {
            materialList.Add(allMaterial[i].id);
        }
        if (materialList.Count < starUpModel.mercen_model_num)
        {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("材料佣兵数量不足");
            return;
        }
        else if (materialList.Count > starUpModel.mercen_model_num)
        {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("材料佣兵数量错误，请您重新操作");
            return;
        }
        if (!HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().VerifyUpStarForItemNum(starUpModel))
            return;

        // The start button is hidden while the request is pending; ClearData, reached through
        // SetData, shows it again.
        startBtn.gameObject.SetActive(false);
        HKSingletonMonoBehaviour<HKWaittingWindowTools>.GetInstance().openWaittingWindow(5, string.Empty);
        // Uses jinjie_Mercen, which SetData set to this panel's data.
        HKRequestManager.getInstance().MercenUpdateQuality(HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().jinjie_Mercen.id, materialList);
    }

    private void SetAutoInlay(bool b)
    {
        autoInlayBtn.gameObject.SetActive(b);
        startBtn.gameObject.SetActive(b);
    }

    private void SetMercenData()
    {
        // Cost row keyed by grade and current star; SetMaterialMercenNumLabel, VerifyUpStar and
        // AutoInlay all read it.
        starUpModel = HKSingletonMonoBehaviour<HKMercenStarUpgradeManager>.GetInstance().GetMercenStarUpgradeModel((int)data.model.grade, data.starServer);
        HKItemDataBase itemData = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(starUpModel.item_id);
        HKIconManager.SetImage(materialItemIcoSp, HKAtlasDefine.ITEM_ICON, itemData.icon, false);
        HKUIShowItemFromButton showItem = materialItemIcoSp.GetComponent<HKUIShowItemFromButton>();
        showItem.ItemId = starUpModel.item_id;
        HKIconManager.SetImage(materiaItemQuality, HKAtlasDefine.COMMON_ICON, HKItemDefine.getGradeImg((byte)itemData.grade), false);

        int haveNum = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(starUpModel.item_id);
        int needNum = starUpModel.item_num;
        // A held count below the need uses the first colour tag, e.g. 2/5; 5/5 uses the normal
        // one.
        if (haveNum < needNum)
            materialItemNumLabel.text = string.Format("[ff0000]{0}[-][2fdcd6]/[-][7eadb8]{1}[-]", haveNum, needNum);
        else
            materialItemNumLabel.text = string.Format("[7eadb8]{0}[-][2fdcd6]/[-][7eadb8]{1}[-]", haveNum, needNum);

        //显示当前升星消耗同种佣兵个数
        var maxLevel = (starUpModel.item_num == 0 && starUpModel.mercen_model_num == 0);
        // A row asking for no items and no mercenaries marks the top star, so only labelMaxLevel
        // shows.
        labelMaxLevel.gameObject.SetActive(maxLevel);
        materialHaveMercenNumLabel.gameObject.SetActive(!maxLevel);
        if (!maxLevel)
            materialHaveMercenNumLabel.text = string.Format("[7eadb8]当前升星需要同种佣兵 [c7e8ef]{0}[-] 个", starUpModel.mercen_model_num);

        //初始化材料栏佣兵个数
        SetMaterialMercenNumLabel(0);
        // Only as many slots as mercen_model_num are shown, e.g. 2 shows the first two; Reposition
        // lays the table out again after the change.
        for (int i = 0; i < materialItemList.Count; i++)
        {
            materialItemList[i].gameObject.SetActive(starUpModel.mercen_model_num > i);
        }
        materialItemTable.Reposition();
    }
   
    private void SetMaterialMercenNumLabel(int num)
    {
        // The added count is coloured as short until it reaches the requirement, e.g. 1 / 3 versus
        // 3 / 3.
        if (num < starUpModel.mercen_model_num)
            materialMercenNumLabel.text = string.Format("[7eadb8]已添加[-]   [ff0000]{0}[-][2fdcd6] / [-][7eadb8]{1}[-]", num, starUpModel.mercen_model_num);
        else
            materialMercenNumLabel.text = string.Format("[7eadb8]已添加[-]   [7eadb8]{0}[-][2fdcd6] / [-][7eadb8]{1}[-]", num, starUpModel.mercen_model_num);
    }

    public void SetData(HKMercenBaseData _data)
    {
        // ClearData empties the slots and the shared list; SetParticle makes sure every slot has
        // its particles. jinjie_Mercen is set even when _data is null.
        ClearData();
        SetParticle();
        data = _data;
        
        HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().jinjie_Mercen = data;
        if (data == null)
            return;

        HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().VerifyUpStarForStarGrade(data);
        SetMercenData();
        
        // Current and next star, e.g. starServer 3 shows 3 and 4.
        lv_Now_Label.text = "[5F7477]Lv.[C6E7EC]" + data.starServer;
        lv_Preview_Label.text = "[5F7477]Lv.[C6E7EC]" + (data.starServer + 1);

        mainMercen.SetData(data);

        StringBuilder sb = new StringBuilder();
        StringBuilder valueSb = new StringBuilder();
        HKPropertyType pt;
        // Property ids 1 and 9 to 14 are listed in the same order as the values in valueSb, so each
        // title line matches its value line.
        pt = HKSpritePropertyDefine.GetPropertyType(HKSpritePropertyDefine.MAX_HP);
        sb.AppendFormat("{0}\n", pt.keyname); 
        valueSb.AppendFormat("{0}\n", data.hp); 
        pt = HKSpritePropertyDefine.GetPropertyType(HKSpritePropertyDefine.ATTACK);
        sb.AppendFormat("{0}\n", pt.keyname);
        valueSb.AppendFormat("{0}\n", data.attack);
        pt = HKSpritePropertyDefine.GetPropertyType(HKSpritePropertyDefine.DEFENCE);
        sb.AppendFormat("{0}\n", pt.keyname);
        valueSb.AppendFormat("{0}\n", data.defense);
        pt = HKSpritePropertyDefine.GetPropertyType(HKSpritePropertyDefine.CRT);
        sb.AppendFormat("{0}\n", pt.keyname);
        valueSb.AppendFormat("{0}\n", data.critical);
        pt = HKSpritePropertyDefine.GetPropertyType(HKSpritePropertyDefine.CRT_RESISTANCE);
        sb.AppendFormat("{0}\n", pt.keyname);
        valueSb.AppendFormat("{0}\n", data.critical_break);
        pt = HKSpritePropertyDefine.GetPropertyType(HKSpritePropertyDefine.CRT_MAGNIFICATION);
        sb.AppendFormat("{0}\n", pt.keyname);
        valueSb.AppendFormat("{0}\n", data.critical_multiple);
        pt = HKSpritePropertyDefine.GetPropertyType(HKSpritePropertyDefine.CRT_MAGNIFICATION_REDUCTION);
        sb.AppendFormat("{0}\n", pt.keyname);
        valueSb.AppendFormat("{0}\n", data.critical_break_multiple);
        // The three growth rows come from the model and are floored; the last row has no newline,
        // so no blank line trails.
        sb.AppendFormat("生命成长\n");
        valueSb.AppendFormat("{0}\n", Mathf.FloorToInt(data.model.add_hp));
        sb.AppendFormat("攻击成长\n");
        valueSb.AppendFormat("{0}\n", Mathf.FloorToInt(data.model.add_attack));
        sb.AppendFormat("防御成长");
        valueSb.AppendFormat("{0}", Mathf.FloorToInt(data.model.add_defence));

        attrTitle_Now_Label.text = sb.ToString();
        attrValue_Now_Label.text = valueSb.ToString();
        // The preview reuses the current text; the change is shown separately in
        // attrValueAdd_Label.
        attrTitle_Preview_Label.text = attrTitle_Now_Label.text;
        attrValue_Preview_Label.text = attrValue_Now_Label.text;
                 
        // Model for the next star; when it is null, the gain label stays empty from ClearData.
        HKMercenModel mercenSpellModel = HKSingletonMonoBehaviour<HKMercenModelManager>.GetInstance().GetMercenSpellModel(data.configId, data.starServer + 1);
        if(mercenSpellModel != null)
        {
            StringBuilder gainSb = new StringBuilder();
            // Next-star stat = base + growth × (level − 1) − current, e.g. hp 1000 + 50 × 4 − 1150
            // gives "+ 50".
            int addLv = data.level - 1;
            gainSb.AppendFormat("+ {0}\n", Mathf.FloorToInt((int)mercenSpellModel.hp + mercenSpellModel.add_hp *  addLv - data.hp));
            gainSb.AppendFormat("+ {0}\n", Mathf.FloorToInt((int)mercenSpellModel.attack + mercenSpellModel.add_attack *  addLv - data.attack));
            gainSb.AppendFormat("+ {0}\n", Mathf.FloorToInt((int)mercenSpellModel.defence + mercenSpellModel.add_defence *  addLv - data.defense));
            gainSb.AppendFormat("+ {0}\n", Mathf.FloorToInt((int)mercenSpellModel.critical - data.critical));
            gainSb.AppendFormat("+ {0}\n", Mathf.FloorToInt((int)mercenSpellModel.critical_break - data.critical_break));
            gainSb.AppendFormat("+ {0}\n", Mathf.FloorToInt(mercenSpellModel.critical_multiple - data.critical_multiple));
            gainSb.AppendFormat("+ {0}\n", Mathf.FloorToInt(mercenSpellModel.critical_break_multiple - data.critical_break_multiple));
            gainSb.AppendFormat("+ {0}\n", Mathf.FloorToInt(mercenSpellModel.add_hp - data.model.add_hp));
            gainSb.AppendFormat("+ {0}\n", Mathf.FloorToInt(mercenSpellModel.add_attack - data.model.add_attack));
            gainSb.AppendFormat("+ {0}", Mathf.FloorToInt(mercenSpellModel.add_defence - data.model.add_defence));
            attrValueAdd_Label.text = gainSb.ToString();
        }
    }

    public void Refresh()
    {
        showPar = true;
        //等特效结束后刷新数据
        ShowSucceedEffect();

        HKAudio.Play("Sound_UI_Mercen_Upgrade");
        // After 0.9 s, reloads from jinjie_Mercen, so the panel shows the new star values.
        vp_Timer.In(0.9f, delegate()
                               {
                                   HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("升星成功");
                                   showPar = false;
                                   SetData(HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().jinjie_Mercen);
                               });
    }

    /// <summary>
    /// Resets the texts, shows the start button and empties both the slots and the shared material
    /// list.
    /// </summary>
    private void ClearData()
    {
        attrTitle_Now_Label.text = string.Empty;
        attrValue_Now_Label.text = string.Empty;
        attrValueAdd_Label.text = string.Empty;
        startBtn.gameObject.SetActive(true);
        SetDefaultItems();
        HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().materialList.Clear();
    }

    private void OnMaterialItemClick(MercenSimpleItem _item)
    {
        // An empty slot runs the same checks as AutoInlay, then broadcasts mercenListEvent
        // carrying the MercenQualityUpgradeRight source and the required count.
        if (_item.data == null)
        {
            //数据为空跳转
            if (!HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().VerifyUpStarForStarGrade(data))
                return;

            if (!HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().UpStarHaveMercenNum(starUpModel))
                return;            

            var sameTypeList = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetUpStarSameType(data, data.configId, true);
            if (sameTypeList.Count() == 0)
                return;

            object[] args = { (int)HKMercenEnum.HKMercenListFrom.MercenQualityUpgradeRight ,starUpModel.mercen_model_num};
            HKEventSystem.getInstance().broadcastEvent((int)EventConfigId.mercenListEvent, args);
        }
        else
        {
            // A filled slot gives its mercenary back from the shared list; removing the last one
            // resets the whole panel through ClearData and SetData.
            List<HKMercenBaseData> list = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().materialList;
            if (list.Contains(_item.data))
            {
                list.Remove(_item.data);
            }
            _item.SetData(null);
            SetMaterialMercenNumLabel(list.Count);
            if (list.Count == 0)
            {
                ClearData();
                SetData(data);
                return;
            }
            List<int> idList = new List<int>();
            for (int i = 0; i < list.Count; i++)
            {
                idList.Add(list[i].id);
            }
        }
    }

    private void AutoInlay()
    {
        if (!HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().VerifyUpStarForStarGrade(data))
            return;

        if (!HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().UpStarHaveMercenNum(starUpModel))
            return;

        var sameTypeList = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetUpStarSameType(data, data.configId, true);
        if (sameTypeList.Count() == 0)
            return;

        var selectList = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetUpStarList(sameTypeList);
        if (selectList.Count == 0)
            return;
        // Removes the mercenary being upgraded, so it is never chosen as its own material.
        if (selectList.Contains(HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().jinjie_Mercen))
            selectList.Remove(HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().jinjie_Mercen);
        // Lowest grades come first and the loop below stops at mercen_model_num, e.g. needing 2
        // from grades 3, 1, 2 takes grades 1 and 2.
        selectList = selectList.OrderBy(l => l.model.grade).ToList();
        
        // The shared list is replaced, not appended to.
        HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().materialList.Clear();
        List<int> idList = new List<int>();
        for (int i = 0; i < selectList.Count; i++)
        { 
            HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().materialList.Add(selectList[i]);
            idList.Add(selectList[i].id);
            if(idList.Count == starUpModel.mercen_model_num)
            {
                break;
            }
        }
        SetMaterials();
    }
    
    /// <summary>
    /// The label resets to 0 at once; after delayTime, slot i fills at (i + 1) × 0.2 s, e.g. three
    /// materials at 0.2, 0.4 and 0.6 s. Slots beyond the list are emptied, and both buttons stay
    /// hidden until the last slot's callback shows them again.
    /// </summary>
    public void SetMaterials(float delayTime = 0f)
    { 
        SetMaterialMercenNumLabel(0);
        vp_Timer.In(delayTime, delegate ()
        {
            List<HKMercenBaseData> list = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().materialList;
            if (list.Count == 0)
            {
                return;
            }
            for (int i = 0; i < materialItemList.Count; i++)
            {
                if (i < list.Count)
                {
                    SetItemData((i + 1) * .2f, materialItemList[i], list[i], materialIntoList[i], i + 1, i + 1 == list.Count);
                }
                else
                    materialItemList[i].SetData(null);
            }
            if (list.Count > 0)
            {
                SetAutoInlay(false);
            }
        });

    }

    void SetItemData(float delayTime, MercenSimpleItem _item, HKMercenBaseData _data, ParticleSystem _particle, int indexNum, bool lastItem = false)
    {
        // Each callback sets the label to its own index, so the count climbs 1, 2, 3; the particle
        // is stopped, then played, so it restarts.
        vp_Timer.In(delayTime, delegate ()
        {
            SetMaterialMercenNumLabel(indexNum);
            _item.SetData(_data);
            HKAudio.Play("Sound_UI_Mercen_AddItem");
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(_particle, false);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(_particle, true);
            if (lastItem)
            {
                SetAutoInlay(true);
            }
        });
    }

    public void SetDefaultItems()
    {
        for (int i = 0; i < materialItemList.Count; i++)
        {
            materialItemList[i].SetData(null);
        }
    }

    /// <summary>
    /// Dots start at their slot positions. Each filled slot restarts its material particle and gets
    /// a path to mainMercen shaped by pointSp1 and pointSp2. After delayShowDot the dots play and
    /// Update moves them; at delayShowDot + dotDuration the growth effect plays and movement stops.
    /// </summary>
    public void ShowSucceedEffect()
    {
        //粒子归位
        for (int i = 0; i < materialItemList.Count; i++)
        {
            Transform trans = materialItemList[i].transform;
            dotParList[i].transform.localPosition = trans.localPosition;
        }
        showPar = true;
        showDotPar = false;
        dotPathDict.Clear();
        dotIndexList.Clear();
        for (int i = 0; i < materialItemList.Count; i++)
        {
            MercenSimpleItem item = materialItemList[i];
            if (item.data != null)
            {
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(materialParList[i], false);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(materialParList[i], true);
                dotIndexList.Add(i);
                dotPathDict.Add(i, GetBezierPath(dotDuration, item.transform.localPosition, mainMercen.transform.localPosition, pointSp1.transform.localPosition, pointSp2.transform.localPosition));
            }
        }

        vp_Timer.In(delayShowDot, new vp_Timer.Callback(delegate
        {
            for (int i = 0; i < dotIndexList.Count; i++)
            {
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(dotParList[i], false);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(dotParList[i], true);
            }

            showDotPar = true;
        }));

        vp_Timer.In(delayShowDot + dotDuration, new vp_Timer.Callback(delegate 
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(growupEquipPar, false);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(growupEquipPar, true);
            showDotPar = false;
        }));
    }

    /// <summary>
    /// Gives targetFrameRate × duration points, truncated, at t = 1/n through 1, e.g. 60 × 0.5
    /// gives 30 points ending at endPos. A frame rate of zero or less yields an empty list, so
    /// Update stops that dot on the next frame.
    /// </summary>
    public List<Vector3> GetBezierPath(float duration, Vector3 beginPos, Vector3 endPos, Vector3 point1, Vector3 point2)
    {    
        Bezier bezier = new Bezier(beginPos, point1, point2, endPos);
        int frameNum = (int)(Application.targetFrameRate * duration);
        List<Vector3> lists = new List<Vector3>();

        for (int i = 1; i <= frameNum; i++)
        {
            lists.Add(bezier.GetPointAtTime((float)i / frameNum));
        }
        return lists;
    }

    /// <summary>
    /// For each slot, makes sure each of the three lists has an entry, cloning element 0 when one
    /// is missing; dot clones go under dotParPartent and the others under their slot, at zero
    /// position and unit scale.
    /// </summary>
    private void SetParticle()
    {
        ParticleSystem par;
        GameObject go;
        for (int i = 0; i < materialItemList.Count; i++)
        {
            if (dotParList.Count <= i)
            {
                dotParList.Add(null);
            }

            if (dotParList[i] == null)
            {
                go = Instantiate(dotParList[0].gameObject) as GameObject;
                par = go.GetComponent<ParticleSystem>();
                par.transform.parent = dotParPartent;
                par.transform.localPosition = Vector3.zero;
                par.transform.localScale = Vector3.one;
                dotParList[i] = par;
            }
        }

        for (int i = 0; i < materialItemList.Count; i++)
        {
            if (materialParList.Count <= i)
            {
                materialParList.Add(null);
            }

            if (materialParList[i] == null)
            {
                go = Instantiate(materialParList[0].gameObject) as GameObject;
                par = go.GetComponent<ParticleSystem>();
                par.transform.parent = materialItemList[i].transform;
                par.transform.localPosition = Vector3.zero;
                par.transform.localScale = Vector3.one;
                materialParList[i] = par;
            }
        }

        for (int i = 0; i < materialItemList.Count; i++)
        {
            if (materialIntoList.Count <= i)
            {
                materialIntoList.Add(null);
            }

            if (materialIntoList[i] == null)
            {
                go = Instantiate(materialIntoList[0].gameObject) as GameObject;
                par = go.GetComponent<ParticleSystem>();
                par.transform.parent = materialItemList[i].transform;
                par.transform.localPosition = Vector3.zero;
                par.transform.localScale = Vector3.one;
                materialIntoList[i] = par;
            }
        }
    }

    /// <summary>
    /// Stops and drops every entry except template 0, so the next SetParticle clones the others
    /// again.
    /// </summary>
    public void ClearParticle()
    {
        while (dotParList.Count > 1)
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(dotParList[1], false);
            dotParList.RemoveAt(1);
        }

        while (materialParList.Count > 1)
        { 
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(materialParList[1], false);
            materialParList.RemoveAt(1);
        }

        while (materialIntoList.Count > 1)
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(materialIntoList[1], false);
            materialIntoList.RemoveAt(1);
        }
    }
}
