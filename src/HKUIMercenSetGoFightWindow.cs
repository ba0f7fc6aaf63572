/*
 * Builds the mercenary formation screen and its parts. HKMercenSetGoFightWindow fills three
 * MercenGoFightItem slots from the slot-to-mercenary dictionary in HKMercenNetData. Each slot
 * shows a mercenary's name, level, stars, halo and resonance bonus, plus a 3D model placed under
 * its own transform. Slots report clicks through delegates: an add click opens the mercenary list,
 * and the choice is later read from HKMercenNetData.materialList, while a remove click sends the
 * slot with id 0. MercenResonance, MercenResonanceItem and MercenSimpleItem show a mercenary's
 * resonance level and the items spent to raise it, sending one level-up request per click.
 */
using UnityEngine;
using System.Collections.Generic;
using HKDic = System.Collections.Generic.Dictionary<int, int>;
//-----------------------------------------------------------
public class MercenGoFightItem : MonoBehaviour
{
    /// <summary>
    /// Signature shared by the slot's outgoing callbacks; the item passes itself so one window
    /// handler can serve every slot.
    /// </summary>
    public delegate void OnClickDelegate(MercenGoFightItem item);
    public GameObject m_ShowMercen;
    public GameObject m_HideMercen;
    public GameObject m_BuyMercen;
    /// <summary>
    /// Panel of resonance bonus values; when it is unassigned, ShowAddAttr stays false and
    /// SetAddAttr does nothing.
    /// </summary>
    public GameObject addAttObj;
    //显示佣兵spine模型
    [HideInInspector]
    public HKMercenL m_3dMercenLModel;
    /// <summary>
    /// Its model_3d is pointed at the current model's GameObject in SetData and cleared in
    /// DestroyM_3dModelObject.
    /// </summary>
    public EquipWindow3DModelTextureListener xuanzhuan3D;
    public GameObject m_MercenGameObject;
    public GameObject m_SelectedObj;
    public UISprite m_SpriteHalo;
    public UILabel m_LabelHalo;
    public UIButton btnElement;
    public UILabel m_LabeleElementName;
    public UILabel m_LabelNameLV;
    public List<UISprite> m_starList;
    public UITable labelGTable;
    public UILabel labelGSLeft;
    public UILabel labelGSRight;
    public UIButton m_BtnDown;
    public UISprite m_SpriteSelect;
    public UIButton m_BtnAdd;
    public UILabel m_Labelwenzi;
    /// <summary>
    /// Slot number of this card: it is compared with the keys of m_shilianIndexDic and sent with
    /// set requests. SetPostion centers the model when it is 2 and mirrors it to negative x when it
    /// is 1.
    /// </summary>
    public int m_CurrIndex;
    [HideInInspector]
    public int m_CurrMercenId;
    [HideInInspector]
    public HKMercenBaseData tempBaseData;
    /// <summary>
    /// Toggled by SetSelected; m_SelectedObj is shown while this is false and the remove button
    /// while it is true.
    /// </summary>
    bool isSelected;

    public UIButton btnBuy;
    public UILabel labelGrade;
    public UILabel labelDiamond;

    public UILabel powerValue;
    public UILabel max_hp;
    public UILabel attack;
    public UILabel defence;
    public UILabel crt;
    public UILabel crt_resistance;
    public UILabel crt_magnification;
    public UILabel crt_magnification_reduction;

    bool showAddAttr;
    /// <summary>
    /// Switches the card between the resonance bonus panel and the normal view: the halo sprite,
    /// element button and 3D model are hidden while the panel shows and restored when it closes.
    /// </summary>
    public bool ShowAddAttr {
        get {
            return showAddAttr;
        }
        set {
            if(addAttObj == null) {
                showAddAttr = false;
                return;
            }
            showAddAttr = value;
            addAttObj.gameObject.SetActive(showAddAttr);
            ChangeSpriteHaloActive();
            btnElement.gameObject.SetActive(!showAddAttr);
            Change3dMercenLModelActive();
        }
    }

    void Awake()
    {
        // All four buttons share OnBtnClick, which tells them apart by UIButton.current; only
        // btnElement is handled here, and the other three forward to delegates the owner must
        // assign before a click.
        EventDelegate.Add(m_BtnDown.onClick, OnBtnClick);
        EventDelegate.Add(m_BtnAdd.onClick, OnBtnClick);
        EventDelegate.Add(btnBuy.onClick, OnBtnClick);
        EventDelegate.Add(btnElement.onClick, OnBtnClick);
    }
    
    void Start()
    { 
    }
    public delegate void OnAddClickDelegate(MercenGoFightItem item);
    public delegate void OnBuyClickDelegate(MercenGoFightItem item);

    public OnClickDelegate OnDownClick;
    public OnAddClickDelegate OnAddClick;
    public OnBuyClickDelegate OnBuyClick;

    private void OnBtnClick()
    {
        // UIButton.current is the button whose onClick is firing, so this dispatch only works when
        // called from those click callbacks.
        UIButton activeButton = UIButton.current;
        if(activeButton == m_BtnDown) {
            OnDownClick(this);
        } else if(activeButton == m_BtnAdd) {
            OnAddClick(this);
        } else if(activeButton == btnBuy) {
            OnBuyClick(this);
        } else if(activeButton == btnElement) {
            OnElementClick();
        }
    }

    public void OnElementClick()
    {
        // The host window is found by checking which one is open, with MercenWindow taking
        // precedence; with neither open nothing happens.
        HKUIDefine.WindowType _winType = HKUIDefine.WindowType.None;
        if(HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.MercenWindow)) {
            _winType = HKUIDefine.WindowType.MercenWindow;
        } else if(HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.MercenSetGoFight)) {
            _winType = HKUIDefine.WindowType.MercenSetGoFight;
        } else {
            return;
        }
        GameObject _elementDesWindows = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.ElementDesWindow, false);

        var _HKUIElementDesWindow = _elementDesWindows.GetComponent<HKUIElementDesWindow>();

        _HKUIElementDesWindow.SetData(tempBaseData.model.id, "佣兵属性");
        _HKUIElementDesWindow.Play(btnElement.transform.position, () => {
            if(!HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(_winType)) {
                return;
            }
            HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().SetFightMercen3DActive(true, _winType);
        });
        // Runs after Play is set up, so the host window's fight models are hidden while the
        // description shows; the Play callback above shows them again only if that window is still
        // open when it runs.
        HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().SetFightMercen3DActive(false, _winType);
    }

    /// <summary>
    /// Shows the purchase panel in place of both the occupied and the empty views, or hides it and
    /// shows both, leaving ShowMercenObj to pick between them.
    /// </summary>
    public void ShowBuyPostion(bool b)
    {
        m_BuyMercen.gameObject.SetActive(b);

        m_ShowMercen.gameObject.SetActive(!b);
        m_HideMercen.gameObject.SetActive(!b);
    }

    public void SetBuyMess(int _grade, int _diamond)
    {
        labelGrade.text = string.Format("[7eadb8]Lv. [c7e8ef]{0}[-] 开启", _grade);
        labelDiamond.text = _diamond.ToString();
    }

    /// <summary>
    /// Hiding the mercenary also drops tempBaseData and returns the 3D model, so a later SetData
    /// for the same avatar builds a new model.
    /// </summary>
    public void ShowMercenObj(bool b)
    {
        m_ShowMercen.gameObject.SetActive(b);
        m_HideMercen.gameObject.SetActive(!b);

        if (!b)
        {
            tempBaseData = null;
            DestroyM_3dModelObject();
        }
    }

    /// <summary>
    /// Avatar id of the model last built; together with isRecover it lets SetData keep the existing
    /// model when the same avatar is shown again.
    /// </summary>
    private string m_CurrAvatarid;
    public void SetData(int mercenId)
    {
        // An id of 0 or less marks an empty slot: the card shows its empty view, records the id
        // and stops.
        ShowMercenObj(mercenId > 0);

        m_CurrMercenId = mercenId;

        if(mercenId <= 0) {
            return;
        }
        // Passing false always deselects, since the toggle branch in SetSelected only applies to
        // true.
        SetSelected(false);

        // tempBaseData has to be found here, as the lines below read its fields directly.
        tempBaseData = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetMercenBaseDataById(m_CurrMercenId);

        HKMercenModel model = tempBaseData.model;
        if(model == null) {
            HKDebug.Log("找不到 HKMercenModel configId = " + tempBaseData.configId, "g", "HKDEBUG");
            return;
        }

        // The halo sprite is only shown when haloId is above 0 and the bonus panel is closed, and
        // the halo name and icon are only filled in that same haloId case.
        ChangeSpriteHaloActive();
        if (tempBaseData.haloId > 0)
        {
            HKMercenHalo haloModel = HKSingletonMonoBehaviour<HKMercenHaloManager>.GetInstance().GetMercenHaloById(tempBaseData.haloId, tempBaseData.haloLevel);
            m_LabelHalo.text = haloModel.halo_name_i18n;
            m_SpriteHalo.spriteName = haloModel.icon;
        }

        CommonTools.SetButtonSpriteName(btnElement, HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetIconNameByElement(model.element));
        
        m_LabeleElementName.text = CommonTools.GetMercenElement(model);
        m_LabelNameLV.text = string.Format("[{0}]{1}[-]  [7eabd8]Lv.[c7e8ef]{2}", HKItemDefine.getGradeFontColor_Str((byte)model.grade), model.m_name_i18n, tempBaseData.level);

        SetAddAttr();

        // Star sprites are lit for indices below starServer: with 3 stars and 5 sprites, indices 0
        // to 2 are lit and 3 and 4 are grey.
        int starNum = tempBaseData != null ? tempBaseData.starServer : 0;
        for (int i = 0; i < m_starList.Count; i++)
        {
            m_starList[i].spriteName = starNum > i ? "UI_Victory_Star" : "UI_Victory_Star_Gary";
        }

        // The model is reused only if nothing has returned it since it was built (isRecover false)
        // and the avatar id is non-empty and unchanged; then only its visibility is refreshed.
        bool isCanBack = !isRecover && m_CurrAvatarid == model.avatarid && !string.IsNullOrEmpty(m_CurrAvatarid);
        if (isCanBack)
        {
            Change3dMercenLModelActive();
            return;
        }
        m_CurrAvatarid = model.avatarid;
        DestroyM_3dModelObject();
        // Any old model is returned first, then a new one is taken from HKSpriteManager for this
        // config; its projected shadow is turned off here and turned back on when
        // DestroyM_3dModelObject returns it.
        m_3dMercenLModel = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddMercenToUI(tempBaseData.configId, 1, "HKSpriteLayer");

        if (null != m_3dMercenLModel.projectShadowEffect) {
            m_3dMercenLModel.projectShadowEffect.gameObject.SetActive(false);
        }

        Change3dMercenLModelActive();
        // Parenting before setting local scale, angles and position makes those config values
        // relative to m_MercenGameObject.
        m_3dMercenLModel.HKTransform.parent = m_MercenGameObject.transform;
        m_3dMercenLModel.HKTransform.localScale = model.ui_scale_vector3;
        m_3dMercenLModel.HKTransform.localEulerAngles = model.ui_angle_vector3;

        SetPostion(model);

        xuanzhuan3D.model_3d = m_3dMercenLModel.HKTransform.gameObject;

        // Marks the model as live so the next SetData for the same avatar can reuse it.
        isRecover = false;

    }

    /// <summary>
    /// Calling with true on a card that is already selected deselects it, so repeated true calls
    /// toggle; false always deselects.
    /// </summary>
    public void SetSelected(bool b)
    {
        if(b && b == isSelected) {
            isSelected = false;
        } else {
            isSelected = b;
        }
        m_SelectedObj.gameObject.SetActive(!isSelected);
        m_BtnDown.gameObject.SetActive(isSelected);
        m_SpriteSelect.gameObject.SetActive(isSelected);
    }

    /// <summary>
    ///  改变加号按钮上的文字显示, 如果是空位, 要改变显示之前的效果
    /// </summary>
    /// <param name="addNew"></param>
    public void ChangeAddLabel(bool addNew)
    {
        // Only an empty slot (id 0) changes its text; addNew picks between the two prompts.
        if (m_CurrMercenId == 0)
        {
            m_Labelwenzi.text = (addNew)? "添加出战佣兵" : "放置佣兵";
        }
    }

    /// <summary>
    /// True while no live model is held: it starts true, is set by DestroyM_3dModelObject and is
    /// cleared after SetData builds a model.
    /// </summary>
    private bool isRecover = true;

    private void SetPostion(HKMercenModel tempModel)
    {
        Vector3 pos = tempModel.ui_position_vector3;
        // Slot 2 is centered at x 0; other slots get an x offset derived from the model's depth.
        if (m_CurrIndex == 2)
        {
            //中间模型位置

            m_3dMercenLModel.HKTransform.localPosition = new Vector3(0, tempModel.ui_position_vector3.y, tempModel.ui_position_vector3.z);
            return;
        }
        // The two steps reduce to 3.2 * z / 17: for z = 17, 17 / 34 = 0.5, 3.2 / 0.5 = 6.4, minus
        // 3.2 gives 3.2, and for z = 0 the offset is 0.
        float newX = 17f / (tempModel.ui_position_vector3.z + 17f);
        newX = 3.2f / newX - 3.2f;

        // Slot 1 takes the mirrored offset so it sits on the opposite side from the other
        // non-center slots.
        if (m_CurrIndex == 1)
            newX = -newX;
        m_3dMercenLModel.HKTransform.localPosition = new Vector3(newX, tempModel.ui_position_vector3.y, tempModel.ui_position_vector3.z);

    }

    /// <summary>
    /// Returns the model to HKSpriteManager with its shadow re-enabled, drops the reference and the
    /// rotate listener's target, and sets isRecover so SetData builds afresh; with no model held
    /// only the flag and listener are touched.
    /// </summary>
    public void DestroyM_3dModelObject()
    {
        isRecover = true;
        if (m_3dMercenLModel != null) {
            if (null != m_3dMercenLModel.projectShadowEffect) {
                m_3dMercenLModel.projectShadowEffect.gameObject.SetActive(true);
            }
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().RecoverMercenl(m_3dMercenLModel);
            m_3dMercenLModel = null;
        }

        if(null != xuanzhuan3D.model_3d) {
            xuanzhuan3D.model_3d = null;
        }
    }

    public void ChangeSpriteHaloActive()
    {
        // The halo shows only when data exists, a halo is set and the bonus panel is closed.
        m_SpriteHalo.gameObject.SetActive(tempBaseData != null && tempBaseData.haloId > 0 && !ShowAddAttr);
    }

    public void Change3dMercenLModelActive()
    {
        if(null != m_3dMercenLModel) {
            m_3dMercenLModel.gameObject.SetActive(!ShowAddAttr);
        }
    }

    /// <summary>
    /// Uses the resonance row for tempBaseData.resonanceServer to fill seven stats. Each bonus
    /// comes from resonance_percent through CommonTools.GetMercenAddAttr and is shown as "+value".
    /// That bonus times the power config exchange_value is cast to int per stat and summed. Needs
    /// tempBaseData set.
    /// </summary>
    public void SetAddAttr()
    {
        if(addAttObj == null) {
            return;
        }
        TableMercenResonanceModel _resonance = HKSingletonMonoBehaviour<HKMercenResonanceManager>.GetInstance().GetModelDescTableById(tempBaseData.resonanceServer);//继承佣兵共鸣

        // For example, a bonus of 50 with an exchange_value of 2.5 adds 125 to the power; the cast
        // happens per stat, before summing.
        int _mercenLimitPower = (int)(CommonTools.GetMercenAddAttr(_resonance.resonance_percent, tempBaseData.hp) * HKSingletonMonoBehaviour<HKPowerConfigModelDataManager>.GetInstance().GeTablePowerConfigModel((int)HKPowerDefine.PowerConfigType.POWER_CONFIGTYPE_HPMAX).exchange_value);//血量

        max_hp.text = "+" + CommonTools.GetMercenAddAttr(_resonance.resonance_percent, tempBaseData.hp);

        int _mercenAtkPower = (int)(CommonTools.GetMercenAddAttr(_resonance.resonance_percent, tempBaseData.attack) * HKSingletonMonoBehaviour<HKPowerConfigModelDataManager>.GetInstance().GeTablePowerConfigModel((int)HKPowerDefine.PowerConfigType.POWER_CONFIGTYPE_PHYSICALATTACK).exchange_value);//攻击力

        attack.text = "+" + CommonTools.GetMercenAddAttr(_resonance.resonance_percent, tempBaseData.attack);

        int _mercenDefPower = (int)(CommonTools.GetMercenAddAttr(_resonance.resonance_percent, tempBaseData.defense) * HKSingletonMonoBehaviour<HKPowerConfigModelDataManager>.GetInstance().GeTablePowerConfigModel((int)HKPowerDefine.PowerConfigType.POWER_CONFIGTYPE_PHYSICALDEFENSE).exchange_value);//防御

        defence.text = "+" + CommonTools.GetMercenAddAttr(_resonance.resonance_percent, tempBaseData.defense);

        int _mercenCrtPower = (int)(CommonTools.GetMercenAddAttr(_resonance.resonance_percent, tempBaseData.critical) * HKSingletonMonoBehaviour<HKPowerConfigModelDataManager>.GetInstance().GeTablePowerConfigModel((int)HKPowerDefine.PowerConfigType.POWER_CONFIGTYPE_CRITICAL).exchange_value);//暴击

        crt.text = "+" + CommonTools.GetMercenAddAttr(_resonance.resonance_percent, tempBaseData.critical);

        int _mercenCrtBkPower = (int)(CommonTools.GetMercenAddAttr(_resonance.resonance_percent, tempBaseData.critical_break) * HKSingletonMonoBehaviour<HKPowerConfigModelDataManager>.GetInstance().GeTablePowerConfigModel((int)HKPowerDefine.PowerConfigType.POWER_CONFIGTYPE_CRITICALBREAK).exchange_value);//暴击抵抗

        crt_resistance.text = "+" + CommonTools.GetMercenAddAttr(_resonance.resonance_percent, tempBaseData.critical_break);

        int _mercenCrtMPower = (int)(CommonTools.GetMercenAddAttr(_resonance.resonance_percent, tempBaseData.critical_multiple) * HKSingletonMonoBehaviour<HKPowerConfigModelDataManager>.GetInstance().GeTablePowerConfigModel((int)HKPowerDefine.PowerConfigType.POWER_CONFIGTYPE_CRITICALDAMAGE).exchange_value);//暴击倍率

        crt_magnification.text = "+" + CommonTools.GetMercenAddAttr(_resonance.resonance_percent, tempBaseData.critical_multiple);

        int _mercenCrtBkMPower = (int)(CommonTools.GetMercenAddAttr(_resonance.resonance_percent, tempBaseData.critical_break_multiple) * HKSingletonMonoBehaviour<HKPowerConfigModelDataManager>.GetInstance().GeTablePowerConfigModel((int)HKPowerDefine.PowerConfigType.POWER_CONFIGTYPE_CRITICALBREAKDAMAGE).exchange_value);//暴击抵抗倍率

        crt_magnification_reduction.text = "+" + CommonTools.GetMercenAddAttr(_resonance.resonance_percent, tempBaseData.critical_break_multiple);

        // Sum of the seven per-stat power values, shown in powerValue and in the right half of the
        // resonance line.
        int _mercenPower = _mercenLimitPower + _mercenAtkPower + _mercenDefPower + _mercenCrtPower + _mercenCrtBkPower + _mercenCrtMPower + _mercenCrtBkMPower;//佣兵共鸣战力

        powerValue.text = "+" + _mercenPower;

        labelGSLeft.text = string.Format("[7eadb8]共鸣  [2fdcd6]{0}[-]%  (  ", _resonance.resonance_percent);
        labelGSRight.text = string.Format("[2fdcd6]+{0}[-] [7eadb8])", _mercenPower);
        // Re-lays the table because the two label texts, and so their widths, have just changed.
        labelGTable.Reposition();
    }
}
//-----------------------------------------------------------
public class MercenHunItemModel
{
    public int itemId;              // 技能道具Id
    public string itemName;         // 技能道具名称
    public string icon;             // 技能道具图标
    public HKMercenModel mercenModel;        // 技能道具可用于佣兵
    public int currNum;             // 技能当前数量
    public int needNum;             // 技能所需数量
}
//-----------------------------------------------------------
public class MercenResonance : MonoBehaviour {
    public MercenSimpleItem mainMercen;
    
    public UIProgressBar progress;
    public UILabel labelProgress;
    public UILabel labelCurrLevel;
    public UILabel labelCurrEffect;
    public UILabel labelNextLevel;
    public UILabel labelNextEffect;
    /// <summary>
    /// Expected to hold at least three entries: SetData gives indexes 0 to 2 fixed item ids and
    /// subscribes every entry.
    /// </summary>
    public MercenResonanceItem[] items;

    public HKMercenBaseData data;

    /// <summary>
    /// Set by SetLevel and read by SetData and OnItemClick to stop further level-up requests.
    /// </summary>
    public bool isMaxLevel;

    void Start() {
        
    }

    /// <summary>
    /// A null mercenary resets the labels and keeps the previous data field; otherwise SetLevel
    /// runs before the items are set so they receive the current isMaxLevel.
    /// </summary>
    public void SetData(HKMercenBaseData _data) {
        if(_data == null) {
            ClearData();
            return;
        }
        data = _data;
        mainMercen.SetData(data);

        SetLevel();

        items[0].SetData(9566, isMaxLevel);
        items[1].SetData(9567, isMaxLevel);
        items[2].SetData(9568, isMaxLevel);
        for(int i = 0; i < items.Length; i++) {
            // Removing before adding keeps exactly one subscription per item when SetData runs
            // again for another mercenary.
            items[i].OnItemClick -= OnItemClick;
            items[i].OnItemClick += OnItemClick;
        }
    }

    public void SetLevel() {
        TableMercenResonanceModel _resonance = HKSingletonMonoBehaviour<HKMercenResonanceManager>.GetInstance().GetModelDescTableById(data.resonanceServer);

        // The cap comes from mercenResonanceMaxLevel indexed by the mercenary's grade.
        isMaxLevel = data.resonanceServer >= HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().mercenResonanceMaxLevel[data.model.grade];

        // Below the cap the bar is exp over next_level_exp, e.g. 30 of 120 gives 0.25; the float
        // cast prevents integer division. At the cap the bar is full and the count text is empty.
        progress.value = isMaxLevel ? 1 : (float)data.resonanceExpServer / _resonance.next_level_exp;
        labelProgress.text = isMaxLevel ? string.Empty : string.Format("{0}/{1}", data.resonanceExpServer, _resonance.next_level_exp);

        labelCurrLevel.text = string.Format("[7eabd8]Lv.[c7e8ef]{0}", data.resonanceServer);
        labelCurrEffect.text = string.Format("{0}{1}%  [7eadb8]的属性附加给主角[-]", "[7eadb8]", _resonance.resonance_percent);

        if(isMaxLevel) {
            labelNextLevel.text = "[ff0000]已达最大等级[-]";
            labelNextEffect.text = "[ff0000]已达最大等级[-]";
        } else {
            // The next level's row is only looked up below the cap.
            TableMercenResonanceModel _resonanceNext = HKSingletonMonoBehaviour<HKMercenResonanceManager>.GetInstance().GetModelDescTableById(data.resonanceServer + 1);
            labelNextLevel.text = string.Format("[7eabd8]Lv.[c7e8ef]{0}", data.resonanceServer + 1);
            labelNextEffect.text = string.Format("{0}{1}%  [7eadb8]的属性附加给主角[-]", "[2fdcd6]", _resonanceNext.resonance_percent);
        }
    }

    /// <summary>
    /// Refreshes the level display and each item's owned count, which also re-arms each item's
    /// click event.
    /// </summary>
    public void UpdateNum()
    {
        SetLevel();
        for(int i = 0; i < items.Length; i++) {
            items[i].SetNum();
        }
    }

    public void OnItemClick(int _itemId, MercenResonanceItem _item)
    {
        // At the cap, the clicked item's click event is cleared and a tip is shown instead of a
        // request.
        if(isMaxLevel) {
            _item.btnCulture.GetComponent<HKUIButton>().HKClickEvent = null;
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("已达最大等级", false);
            return;
        }
        // Asks for one use of the chosen item on this mercenary; the display changes only when
        // UpdateNum or SetData runs again.
        HKRequestManager.getInstance().MercenResonanceUpLevel(data.id, _itemId, 1);
    }

    /// <summary>
    /// Shows level 0 with level 1 next and no effect text; mainMercen and items keep what they last
    /// showed.
    /// </summary>
    public void ClearData()
    {
        progress.value = 0;
        labelProgress.text = "0/0";
        labelCurrLevel.text = "[7eabd8]Lv.[c7e8ef]0";
        labelNextLevel.text = "[7eabd8]Lv.[c7e8ef]1";
        labelCurrEffect.text = string.Empty;
        labelNextEffect.text = string.Empty;
    }
}
//-----------------------------------------------------------
public class MercenResonanceItem : MonoBehaviour {
    public delegate void OnItemClickDelegate(int _item_id, MercenResonanceItem _item);
    public UISprite spriteIcon;
    public UILabel labelNum;
    public UIButton btnCulture;
    public UISprite qualitySp1;

    public OnItemClickDelegate OnItemClick;

    public int item_id;
    public HKItemDataBase currData;
    void Start() {
        // The culture button and the icon get separate handlers: the button tries to spend the
        // item, the icon opens its tips.
        EventDelegate.Add(btnCulture.onClick, OnBtnClick);
        UIEventListener.Get(spriteIcon.gameObject).onClick += ShowItemClick;
    }

    void OnBtnClick()
    {
        UIButton activeButton = UIButton.current;
        if(activeButton == btnCulture) {
            SendItemId();
        }
    }

    void ShowItemClick(GameObject go)
    {
        if(go == spriteIcon.gameObject) {
            CommonTools.ShowItemTips(item_id);
        }
    }

    /// <summary>
    /// SetNum runs first and re-arms the click event, so clearing it at the max level has to come
    /// after.
    /// </summary>
    public void SetData(int _item_id, bool isMaxLevel)
    {
        item_id = _item_id;
        SetNum();

        currData = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(_item_id);

        HKIconManager.SetImage(spriteIcon, HKAtlasDefine.ITEM_ICON, currData.icon);
        HKIconManager.SetImage(qualitySp1, HKAtlasDefine.COMMON_ICON, HKItemDefine.getGradeImg((byte)currData.grade));

        if(isMaxLevel) {
            btnCulture.GetComponent<HKUIButton>().HKClickEvent = null;
        }
    }

    public void SendItemId()
    {
        // The count is read fresh at click time; with none owned, the label is refreshed, the
        // click event cleared and a shortage tip naming the item shown, and OnItemClick is not
        // called.
        int hasNum = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(item_id);
        if(hasNum <= 0) {
            SetNum();
            btnCulture.GetComponent<HKUIButton>().HKClickEvent = null;
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("{0}数量不足", currData.name_i18n), false);
            return;
        }
        // OnItemClick must be assigned beforehand, as MercenResonance.SetData does.
        OnItemClick(item_id, this);
    }

    /// <summary>
    /// Re-arms the click event with SendItemId on each call and shows the owned count, red when it
    /// is 0 or less.
    /// </summary>
    public void SetNum()
    {
        btnCulture.GetComponent<HKUIButton>().HKClickEvent = new EventDelegate(SendItemId);
        int hasNum = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(item_id);
        labelNum.text = string.Format("{0}{1}", hasNum > 0 ? "[c7e8ef]" : "[ff0000]", hasNum);
    }
}
//-----------------------------------------------------------
public class MercenSimpleItem : MonoBehaviour {
    public delegate void OnItemClickDelegate(MercenSimpleItem _item);
    public UILabel nameLabel;
    public UILabel lvLabel;
    /// <summary>
    /// Prefixes "Lv. " to the level text when true.
    /// </summary>
    public bool showLvTitle;
    public UISprite iconSp;
    public UISprite qualitySp1;
    public UISprite m_GradeIcon;
    public UILabel GsPower;
    public UISprite addSp;
    public List<UISprite> m_starList;
    public ParticleSystem par;

    public HKMercenBaseData data;

    public OnItemClickDelegate OnItemClick;

    /// <summary>
    /// An unknown id logs an error and leaves the card and its active state unchanged; a found one
    /// activates the card before filling it.
    /// </summary>
    public void SetData(int _id)
    {
        HKMercenBaseData _data = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetMercenBaseDataById(_id);
        if(_data == null) {
            HKDebug.Error("没有找到佣兵数据，id：" + _id, "HKDEBUG");
            return;
        }
        gameObject.SetActive(true);
        SetData(_data);
    }
    public void SetData(HKMercenBaseData _data)
    {
        // Clear resets the card to the empty look first, so a null _data leaves an empty card with
        // addSp shown.
        Clear();
        data = _data;
        if(data == null) {
            return;
        }
        if(addSp != null) {
            addSp.gameObject.SetActive(false);
        }
        qualitySp1.gameObject.SetActive(true);
        iconSp.gameObject.SetActive(true);
        m_GradeIcon.gameObject.SetActive(true);

        HKMercenModel model = data.model;
        if(model != null) {
            HKIconManager.SetImage(iconSp, HKAtlasDefine.MERCEN_ICON, model.icon);

            if(nameLabel != null) {
                nameLabel.text = string.Format("[{0}]{1}[-]", HKItemDefine.getGradeFontColor_Str((byte)model.grade), model.m_name_i18n);
            }
            if(lvLabel != null) {
                lvLabel.gameObject.SetActive(true);
                // Offset of the name's right edge from its position, by pivot: full width for
                // Left, half for Center, 0 otherwise. lvLabel goes 20 units past it, e.g. a name
                // at x 10, width 100, left pivot puts lvLabel at x 130.
                float w = nameLabel.pivot == UIWidget.Pivot.Left ? nameLabel.width : nameLabel.pivot == UIWidget.Pivot.Center ? nameLabel.width / 2 : 0;
                lvLabel.transform.localPosition = new Vector3(nameLabel.transform.localPosition.x + w + 20, lvLabel.transform.localPosition.y, lvLabel.transform.localPosition.z);
                lvLabel.text = string.Format("{0}{1}", showLvTitle ? "Lv. " : string.Empty, data.level);
            }
            qualitySp1.spriteName = HKItemDefine.getGradeImg((byte)data.model.grade);
            if(m_GradeIcon != null) {
                m_GradeIcon.spriteName = HKItemDefine.GetMercenGradeIcon((byte)model.grade);
            }

            if(m_starList.Count > 0) {
                int starNum = data != null ? data.starServer : 0;
                for (int i = 0; i < m_starList.Count; i++)
                {
                    m_starList[i].spriteName = starNum > i ? "UI_Victory_Star" : "UI_Victory_Star_Gary";
                }
            }
            if(GsPower != null) {
                GsPower.gameObject.SetActive(true);
                GsPower.text = _data.PowerValue.ToString();
            }
        }
    }
    /// <summary>
    /// Raises OnItemClick only when a handler is attached.
    /// </summary>
    void OnClick()
    {
        if(OnItemClick != null) {
            OnItemClick(this);
        }
    }

    /// <summary>
    /// Hides the filled-card widgets and shows addSp; the optional widgets are null-checked, while
    /// qualitySp1 and iconSp are required.
    /// </summary>
    void Clear()
    {
        qualitySp1.gameObject.SetActive(false);
        iconSp.gameObject.SetActive(false);
        if(nameLabel != null) {
            nameLabel.text = string.Empty;
        }
        if(lvLabel != null) {
            lvLabel.gameObject.SetActive(false);
        }
        if(addSp != null) {
            addSp.gameObject.SetActive(true);
        }
        if(m_GradeIcon != null) {
            m_GradeIcon.gameObject.SetActive(false);
        }
        if(GsPower != null) {
            GsPower.gameObject.SetActive(false);
        }
    }
}
//-----------------------------------------------------------
public class HKMercenSetGoFightWindow : HKUIWindowBase, HKGuideCommpant
{
    ////hk_ui_mercenSetGoFight

    public UIButton m_backButton;

    /// <summary>
    /// Slot cards; SetData fills the first three.
    /// </summary>
    public List<MercenGoFightItem> itemList;
    public GameObject leftContainer;

    /// <summary>
    /// Slot the player last acted on; SetAddItem and AddMercenVerify read it, so OnAddClick has to
    /// set it first.
    /// </summary>
    private MercenGoFightItem currItem;


    private void Awake()
    {
        // Registered with the guide manager under this type's full name.
        HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().Register(this,gameObject,GetType().FullName);

        EventDelegate.Add(m_backButton.onClick, OnBtnClick);

        // Each slot gets the add and remove callbacks here.
        for (int i = 0, maxCount = itemList.Count; i < maxCount; i++)
        {
            itemList[i].OnAddClick += OnAddClick;
            itemList[i].OnDownClick += OnDownClick;
        }
    }

    public override void OnOpen()
    { 
        // Slots are filled before base.OnOpen runs.
        SetData();

        base.OnOpen();
    }

    public override void OnClose()
    {
        base.OnClose();
    }

    private void OnBtnClick()
    {
        UIButton activeButton = UIButton.current;
        if (activeButton == m_backButton)
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.MercenSetGoFight, true);
        }
    }

    void Start()
    {
    }

    public void SetData()
    {
        // Empties the shared list that SetAddItem reads, so it holds only what is chosen after
        // this opening.
        HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().materialList.Clear();
        HKDic shilianIndexDic = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().m_shilianIndexDic;
        MercenGoFightItem tempItem;

        // Slot i reads key i + 1, so the dictionary's slot keys start at 1; a missing key shows
        // the slot empty.
        for (int i = 0; i < 3; i++)
        {
            tempItem = itemList[i];
            tempItem.ShowBuyPostion(false);

            if(shilianIndexDic.ContainsKey(i+1)) {
                tempItem.SetData(shilianIndexDic[i+1]);
            } else {
                tempItem.SetData(0);
            }            
        }        
    }

    /// <summary>
    /// Deselects the previous slot, then calls SetSelected(true) on the clicked one, which toggles
    /// it off if it was already selected.
    /// </summary>
    public void OnItemClick(MercenGoFightItem item)
    {
        if(currItem != null && currItem != item) {
            currItem.SetSelected(false);
        }
        currItem = item;
        
        currItem.SetSelected(true);
    }

    private void OnAddClick(MercenGoFightItem item)
    {
        if(currItem != null && currItem != item) {
            currItem.SetSelected(false);
        }
        currItem = item;

        // Opens the mercenary list window through an event carrying an extra argument of 1, and
        // hides the slot models while it is open.
        HKEventSystem.getInstance().broadcastEvent(HKEventId.OpenWindow, new object[] { (int)HKUIDefine.WindowType.MercenListWindow, 1 });
        Set3DActive(false);
    }

    /// <summary>
    /// Runs after a pick lands in materialList: an empty list logs and stops, a failed check stops,
    /// otherwise the first mercenary is sent for currItem's slot with a sound.
    /// </summary>
    public void SetAddItem()
    {
        List<HKMercenBaseData> materialList = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().materialList;

        if(materialList.Count == 0) {
            HKDebug.LogOrange("添加出战佣兵错误", "HKDEBUG");
            return;
        }

        if(!AddMercenVerify(materialList[0])) {
            return;
        }

        HKAudio.Play("Sound_UI_Mercen_SetFight", 1f);
        HKRequestManager.getInstance().ShilianSetMercen(materialList[0].id, currItem.m_CurrIndex);
    }

    /// <summary>
    ///  验证, 是否可以添加的出战佣兵
    /// </summary>
    /// <param name="addMercen"></param>
    /// <returns></returns>
    private bool AddMercenVerify(HKMercenBaseData addMercen)
    {
        var mercenIndexDic = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().m_shilianIndexDic;
        // A mercenary already in any slot passes at once and skips the duplicate check below.
        if (mercenIndexDic.ContainsValue(addMercen.id))
        {
            return true;
        }

        HKMercenBaseData _fightingMercen;//遍历是否有重复佣兵
        // Rejects a mercenary whose configId matches one in another slot. Empty slots (value 0)
        // are skipped, and a match in currItem's own slot is allowed.
        foreach(var fightData in mercenIndexDic) {
            if(fightData.Value == 0) {
                continue;
            }
            _fightingMercen = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetMercenBaseDataById(fightData.Value);
            if(_fightingMercen.configId == addMercen.configId && fightData.Key != currItem.m_CurrIndex) {
                currItem.ChangeAddLabel(true);
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("不可出战相同佣兵", false);
                return false;
            }
        }
        return true;
    }

    private void OnDownClick(MercenGoFightItem item)
    {
        HKAudio.Play("Sound_UI_Mercen_UnFight", 1f);
        // Id 0 for a slot asks for it to be emptied, the same value SetData shows as an empty
        // slot.
        HKRequestManager.getInstance().ShilianSetMercen(0, item.m_CurrIndex);
    }

    /// <summary>
    /// Shows or hides the models of occupied slots that hold one; empty slots are skipped.
    /// </summary>
    public void Set3DActive(bool b)
    {
        MercenGoFightItem tempItem;
        for (int i = 0, maxCount = itemList.Count; i < maxCount; i++)
        {
            tempItem = itemList[i];
            if (tempItem.m_CurrMercenId == 0 || tempItem.m_3dMercenLModel == null)
                continue;

            tempItem.m_3dMercenLModel.gameObject.SetActive(b);
        }
    }

    /// <summary>
    /// Returns every slot's model to HKSpriteManager; the next SetData rebuilds them, since
    /// isRecover is then true.
    /// </summary>
    public void OnDisableItem3dModel()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].DestroyM_3dModelObject();
        }
    }

    #region 新手引导
    public void GuideProgress(HKGuideBaseData _baseData)
    {
       
    }

    public void GuideClear()
    {
        
    }
    #endregion
}
