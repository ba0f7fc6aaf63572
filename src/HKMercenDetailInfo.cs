/*
 * Drives a detail panel for one mercenary, shown either from an owned record (currData, a
 * HKMercenBaseData) or from a soul item that can be combined into a new mercenary (currHunModel),
 * with IsShowMercenHun choosing between them. The two SetData overloads first close any open skill
 * or halo side panel and stop the voice clip, then fill the name, star row, element, skills,
 * attributes and a 3D model taken from the sprite manager. Every button routes through OnBtnClick,
 * which checks module-open state and then passes currData to delegates assigned by the owning
 * window, or sends a request itself. Skill and halo detail panels slide in from x=980 with DOTween
 * and take the place of the right-hand column, and OnCloseBtnClick reverses this. Set
 * IsShowMercenHun before calling SetData, because ShowStar, ShowElement, SetSkill, SetAttr and the
 * click handlers read the flag to decide which data source to use.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using System.Text;

/// <summary>
/// MonoBehaviour whose public fields are wired in the Inspector; the class keeps its own state in
/// currData, currHunModel, isShowMercenHun, the spawned model and the current audio.
/// </summary>
public class HKMercenDetailInfo : MonoBehaviour {

    public Transform leftContainer;
    public Transform leftHunContainer;
    public UIButton fightBtn;
    public UIButton jinjieBtn;
    public UIButton tunshiBtn;

    public GameObject mercenFunctionsObj;
    public GameObject mercenHunFunctionsObj;

    public UISlider slider_tunshi;
    public UILabel label_Progress;
    public UIButton btnHun;                        
    public UILabel lv_now_Label;
    public UILabel lv_next_Label;
    public UIButton btnResonance;
    public UILabel labelResonance;
    public UILabel max_hp;
    public UILabel attack;
    public UILabel defence;
    public UILabel crt;
    public UILabel crt_resistance;        
    public UILabel crt_magnification;        
    public UILabel crt_magnification_reduction;
    public UILabel powerValue;
    public UILabel labelMercenName;
    /// <summary>
    /// ShowStar lights the first starServer entries of this list and greys out the rest, so the
    /// list length is the most stars the panel can show.
    /// </summary>
    public List<UISprite> m_starList;   //星级展示
    public UISprite jinjie_materialSp;
    public UILabel jinjie_materialNumLabel;
    public UISprite jinjie_materialQuality;
    public UIButton btnElement;
    public UILabel m_LabelElement;

    //光环相关
    public UISprite m_SpriteHalo;
    public UILabel m_LabelHalo;
    public GameObject spriteHaloTipsObj;
    public UISprite m_SpriteHaloTips;
    public GameObject noHaveHaloObj;

    //推荐搭配
    public UILabel m_LabelMercenTips;

    /// <summary>
    /// The fight button always passes MercenListWindow as the window type, together with currData.
    /// </summary>
    public delegate void OnFightBtnClickDelegate(HKMercenBaseData _data,HKUIDefine.WindowType type);
    public OnFightBtnClickDelegate OnFightBtnClick;

    public delegate void OnJinjieBtnClickDelegate(HKMercenBaseData _data);
    public OnJinjieBtnClickDelegate OnJinjieBtnClick;

    public delegate void OnTunshiBtnClickDelegate(HKMercenBaseData _data);
    public OnTunshiBtnClickDelegate OnTunshiBtnClick;

    public delegate void OnResonanceBtnClickDelegate(HKMercenBaseData _data);
    public OnResonanceBtnClickDelegate OnResonanceBtnClick;

    //英雄模型
    public EquipWindow3DModelTextureListener xuanzhuan3D;
    public GameObject m_MercenGameObject;
    /// <summary>
    /// Set by ShowMercen3DObj and handed back to the sprite manager by DestroyM_3dModelObject.
    /// </summary>
    [HideInInspector]
    public HKMercenL m_3dMercenLModel;

    //技能
    public UIGrid m_skillGameObject;
    public List<HKMercenSkillItem> m_skillList;
    public GameObject leftGameobject;
    public UISprite spriteLine;
    public GameObject rightGameobject;
    public HKMercenSkill m_mercenSkill;
    public HKMercenHaloDetail m_mercenHaloDetail;

    //合成
    public UIButton btnHeCheng;
    //当前数据源
    [HideInInspector]
    public HKMercenBaseData currData;
    //是否显示佣兵之魂
    private bool isShowMercenHun = false;
    /// <summary>
    /// Read only while IsShowMercenHun is true; the owned-mercenary branches use currData.
    /// </summary>
    [HideInInspector]
    public MercenHunItemModel currHunModel;
    //当前播放的声音
    public AudioObject currMercenAudio;

    private static System.Action bsp;

    //---------------------------------------------
    public bool IsShowMercenHun
    {
        set
        {
            // Setting the same value again does nothing, so the layout switch in
            // ChangeActiveForIsMercenHun runs only when the mode actually changes.
            if (isShowMercenHun == value)
            {
                return;
            }
            isShowMercenHun = value;
            ChangeActiveForIsMercenHun();
        }

        get
        {
            return this.isShowMercenHun;
        }
    }

    /// <summary>
    /// All seven buttons share OnBtnClick, which uses UIButton.current to tell which one fired.
    /// Both close buttons share OnCloseBtnClick, and both the halo icon and the no-halo placeholder
    /// open the halo detail.
    /// </summary>
    void Start()
    {
        //设置按钮的事件
        EventDelegate.Add(this.fightBtn.onClick, OnBtnClick);
        EventDelegate.Add(this.jinjieBtn.onClick, OnBtnClick);
        EventDelegate.Add(this.tunshiBtn.onClick, OnBtnClick);
        EventDelegate.Add(this.btnResonance.onClick, OnBtnClick);
        EventDelegate.Add(this.btnElement.onClick, OnBtnClick);
        EventDelegate.Add(this.btnHun.onClick, OnBtnClick);
        EventDelegate.Add(this.btnHeCheng.onClick, OnBtnClick);

        //---------技能相关按钮点击------------------------
        UIEventListener.Get(this.m_mercenSkill.m_btnClose).onClick += OnCloseBtnClick;
        UIEventListener.Get(this.m_mercenHaloDetail.m_btnClose).onClick += OnCloseBtnClick;

        UIEventListener.Get(this.m_SpriteHalo.gameObject).onClick += OnShowMercenHalo;
        UIEventListener.Get(this.noHaveHaloObj.gameObject).onClick += OnShowMercenHalo;

    }

    /// <summary>
    /// Each branch is picked by comparing the sender with a panel's close button. Both animate the
    /// panel back out to x=980 and restore the right-hand column once the tween completes.
    /// </summary>
    private void OnCloseBtnClick(GameObject go)
    {
        if (go == this.m_mercenSkill.m_btnClose.gameObject)
        {
            // The From tween snaps the panel to the local origin, so the 0.2 s slide to x=980
            // below always starts from the on-screen position.
            m_mercenSkill.transform.DOLocalMove(new Vector3(0, 0, 0), 0.2f, false).From();
            m_mercenSkill.transform.DOLocalMove(new Vector3(980, 0, 0), 0.2f, false).SetEase(Ease.InOutCubic).OnComplete(() =>
            {
                this.rightGameobject.gameObject.SetActive(true);
                this.m_skillGameObject.Reposition();
                this.spriteLine.gameObject.SetActive(true);
                this.m_mercenSkill.gameObject.SetActive(false);
                // Resetting currId to 0 means the next click on the same skill opens the panel
                // again instead of being treated as a close toggle in OnMercenSkillClick.
                this.m_mercenSkill.currId = 0;
            });
        }
        else if (go == this.m_mercenHaloDetail.m_btnClose.gameObject)
        {//关闭光环详细
            this.m_mercenHaloDetail.transform.DOLocalMove(new Vector3(0, 0, 0), 0.2f, false).From();
            this.m_mercenHaloDetail.transform.DOLocalMove(new Vector3(980, 0, 0), 0.2f, false).SetEase(Ease.InOutCubic).OnComplete(() =>
            {
                this.rightGameobject.gameObject.SetActive(true);
                this.m_skillGameObject.Reposition();
                this.spriteLine.gameObject.SetActive(true);
                this.m_mercenHaloDetail.gameObject.SetActive(false);
                this.m_mercenHaloDetail.currId = 0;
            });
        }
    }

    /// <summary>
    /// Puts the panel into its default layout with both side panels hidden and their ids cleared,
    /// so no detail from a previous opening survives.
    /// </summary>
    public void OpenWin()
    {
        this.leftGameobject.gameObject.SetActive(true);
        this.m_mercenSkill.gameObject.SetActive(false);
        this.m_mercenSkill.currId = 0;
        this.rightGameobject.gameObject.SetActive(true);
        this.spriteLine.gameObject.SetActive(true);
        this.m_mercenHaloDetail.gameObject.SetActive(false);
        this.m_mercenHaloDetail.currId = 0;

        bool isShow = HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().ShowMercenHunTips();
        if (isShow)
        {
            // The bubble tip appears after 0.5 s. The delegate checks that the panel is still
            // active because the window may be closed before the timer fires.
            vp_Timer.In(0.5f, delegate ()
            {
                if (null != gameObject && gameObject.activeInHierarchy)
                {
                    HKSingletonMonoBehaviour<HKMenuButtonTipsManager>.GetInstance().ShowTips(HKMenuButtonTipsManager.ModelBubbleTipsType.MercenHun, (this.btnHun.transform.parent).gameObject, (this.btnHun).gameObject, HKMenuButtonTipsManager.TipsDirection.Left, "可合成新佣兵", true);
                }
            });
        }
    }

    /// <summary>
    /// Opens the element description for whichever model matches the current mode, and hides the 3D
    /// mercenary while that window plays.
    /// </summary>
    public void OnElementClick()
    {
        GameObject elementDesObj = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.ElementDesWindow);
        HKUIElementDesWindow elementDesWindow = elementDesObj.GetComponent<HKUIElementDesWindow>();
        if (!isShowMercenHun)
        {
            elementDesWindow.SetData(currData.model.id, "佣兵属性");
        }
        else
        {
            elementDesWindow.SetData(currHunModel.mercenModel.id, "佣兵属性");
        }

        elementDesWindow.Play(btnElement.transform.position, delegate ()
        {
            // The model is shown again only if the mercenary window is still open when the element
            // window finishes, so it does not reappear over another screen.
            if (!HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.MercenWindow))
            {
                return;
            }
            HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().SetDeatilMercen3DActive(true);
        });
        // Runs right after Play starts, so the model is hidden for the whole element animation and
        // only the callback above brings it back.
        HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().SetDeatilMercen3DActive(false);
    }

    /// <summary>
    /// 验证佣兵相关tips
    /// </summary>
    private void VerifyTipsForMercen()
    {
        //出战佣兵Tips
        this.fightBtn.GetComponent<HKUIButton>().IsShowTips = HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().MercenGoFigthTips(this.currData);

        //吞食检测
        List<HKMercenBaseData> tunshiList = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetTunShiMercenList();
        this.tunshiBtn.GetComponent<HKUIButton>().IsShowTips = HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().MercenTunshiTips(tunshiList, this.currData);

        //进阶检测
        this.jinjieBtn.GetComponent<HKUIButton>().IsShowTips = HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().MercenJinjieTips(this.currData);

        //共鸣检测
        this.btnResonance.GetComponent<HKUIButton>().IsShowTips = HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().MercenResonanceTips(currData);

        //佣兵之魂
        bool isShow = HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().ShowMercenHunTips();
        this.btnHun.GetComponent<HKUIButton>().IsShowTips = isShow;
    }

    /// <summary>
    /// Only the synthesis button depends on the soul item, so this is the soul-mode counterpart of
    /// VerifyTipsForMercen.
    /// </summary>
    public void VerfyTipsForMercenHun()
    {
        this.btnHeCheng.GetComponent<HKUIButton>().IsShowTips = HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().IsSingleMercenHunTips(this.currHunModel);
    }

    private void OnBtnClick()
    {
        UIButton btn = UIButton.current;
        // This check comes before any button is matched, so with no owned mercenary every button,
        // including the soul list and synthesis buttons, only shows the recruit message.
        if (currData == null)
        {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("请先招募佣兵!");
            return;
        }

        // This test stands alone rather than in the else-if chain below; since a click matches one
        // button, the chain still finds no other match.
        if (btn == this.fightBtn)
        {
            if (OnFightBtnClick != null)
            {
                OnFightBtnClick(currData, HKUIDefine.WindowType.MercenListWindow);
            }
        }

        if (btn == this.jinjieBtn)
        {
            // A locked advancement module silently ignores the click; the same pattern guards
            // devour and resonance below.
            if (!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.MercenJinjie))
            {
                return;
            }

            //验证材料是否已经够了
            if (!HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().VerifyUpStarForStarGrade(currData, true))
            {
                return;
            }

            if (OnJinjieBtnClick != null)
            {
                OnJinjieBtnClick(currData);
            }
        }
        else if (btn == tunshiBtn)
        {
            if (!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.MercenTunshi))
            {
                return;
            }

            if (OnTunshiBtnClick != null)
            {
                OnTunshiBtnClick(this.currData);
            }
        }
        else if (btn == btnResonance)
        {
            if (!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.MercenResonance))
            {
                return;
            }

            if (OnResonanceBtnClick != null)
            {
                OnResonanceBtnClick(this.currData);
            }
        }
        else if (btn == this.btnElement)
        {
            OnElementClick();
        }

        //-------------佣兵之魂---------
        else if (btn == this.btnHun)
        {
            // Closes any bubble tip, including the delayed one from OpenWin, before the soul list
            // opens.
            HKSingletonMonoBehaviour<HKMenuButtonTipsManager>.GetInstance().CloseShowTips();
            HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().ShowMercenHunList(true);
        }else if(btn == this.btnHeCheng)
        {
            // Synthesis only makes sense in soul mode, where currHunModel is the item on display.
            if (!IsShowMercenHun)
            {
                return;
            }

            // Example: needNum 50 and currNum 30 fall into this branch, which shows a shortage
            // message and opens the item source window in Lack mode for that item instead of
            // sending the request.
            if (currHunModel.needNum > currHunModel.currNum)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("佣兵之魂数量不足");
                GameObject itemFromWin = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.ItemFromWindow);
                HKUIItemFromWindow itemFromWindow = itemFromWin.GetComponent<HKUIItemFromWindow>();
                HKItemDataBase itemData = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(currHunModel.itemId);
                HKUIItemFromWindow.FromType _fromType = HKUIItemFromWindow.FromType.Lack;
                itemFromWindow.Init(itemData, HKUIDefine.WindowType.MercenWindow, _fromType);
                return;
            }

            HKRequestManager.getInstance().MercenHunHeCheng(currHunModel.itemId);
        }
    }

    public void StopAudio()
    {
        // Stop is called only when the audio object still has a sub item, which also makes a
        // second call after playback has ended do nothing.
        if (null != this.currMercenAudio && this.currMercenAudio.subItem != null)
        {
            this.currMercenAudio.Stop();
        }
    }

    /// <summary>
    /// Closes both side panels through the same animated path a user click takes, then stops the
    /// voice, so each new SetData starts from the plain layout.
    /// </summary>
    private void CloseOtherDeatil()
    {
        if (this.m_mercenHaloDetail.gameObject.activeInHierarchy)
        {
            OnCloseBtnClick(this.m_mercenHaloDetail.m_btnClose);
        }

        if (this.m_mercenSkill.gameObject.activeInHierarchy)
        {
            OnCloseBtnClick(this.m_mercenSkill.m_btnClose);
        }

        StopAudio();
    }

    public void SetData(HKMercenBaseData _data)
    {
        CloseOtherDeatil();

        this.currData = _data;
        // Clearing unread happens before the null check, so the flag is written to the server as
        // soon as a mercenary is displayed.
        if (this.currData != null && this.currData.unread)
        {
            this.currData.unread = false;
            HKRequestManager.getInstance().MercenChangeUnread(currData.id);
            //如果详细界面打开，则显示Tips
            HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().ShowMercenTipsForUnread(currData.id);
        }
        if (this.currData == null)
        {
            return;
        }

        VerifyTipsForMercen();
        HKMercenModel modelData = this.currData.model;
        this.m_LabelMercenTips.text = string.Format("【{0}】", modelData.tips);
        //name
        ShowMercenName(modelData, this.currData.level);
        //Lv
        this.lv_now_Label.text = "[7eabd8]Lv.[c7e8ef]" + this.currData.level;
        this.lv_next_Label.text = "[7eabd8]Lv.[c7e8ef]" + (this.currData.level + 1);
        // The maximum resonance level is looked up by grade, so the same resonanceServer value can
        // count as maxed for one grade and not another.
        bool isMax = this.currData.resonanceServer >= HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().mercenResonanceMaxLevel[this.currData.model.grade];
        TableMercenResonanceModel tempResonanceModel = HKSingletonMonoBehaviour<HKMercenResonanceManager>.GetInstance().GetModelDescTableById(this.currData.resonanceServer);
        if (!isMax)
        {
            // Example: 12 percent at resonance level 3 renders as "12%  ( 3级 )"; at the maximum
            // the level text is replaced by the max-level label.
            this.labelResonance.text = string.Format("{0}%  ( {1}级 )", tempResonanceModel.resonance_percent, this.currData.resonanceServer);
        }
        else
        {
            this.labelResonance.text = string.Format("{0}%  ( 满级 )", tempResonanceModel.resonance_percent);
        }
        //slider tunshi
        this.slider_tunshi.value = (float)this.currData.exp / (float)this.currData.nextExp;
        this.label_Progress.text = string.Format("[c7e8ef]{0}[7eadb8] / [-]{1}[-]", this.currData.exp, this.currData.nextExp);
        //进阶材料
        Table_MercenStarUpgradeModel starUpgradeModel = HKSingletonMonoBehaviour<HKMercenStarUpgradeManager>.GetInstance().GetMercenStarUpgradeModel(this.currData.model.grade, this.currData.starServer);
        HKItemDataBase itemData = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(starUpgradeModel.item_id);
        HKIconManager.SetImage(this.jinjie_materialSp, HKAtlasDefine.ITEM_ICON, itemData.icon);
        this.jinjie_materialSp.GetComponent<HKUIShowItemFromButton>().ItemId = starUpgradeModel.item_id;
        HKIconManager.SetImage(this.jinjie_materialQuality, HKAtlasDefine.COMMON_ICON, HKItemDefine.getGradeImg((byte)itemData.grade));
        this.jinjie_materialNumLabel.text = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(starUpgradeModel.item_id).ToString();

        // ShowMercen3DObj removes the previous model before spawning the new one, so switching
        // mercenaries never leaves two models under m_MercenGameObject.
        ShowMercen3DObj(modelData);

        ShowStar();
        ShowElement(modelData);
        // Only the owned path fills the halo and the experience and resonance rows; the soul
        // overload leaves them as the last owned mercenary set them.
        SetHalo();
        SetSkill(modelData);
        SetAttr();

        SetMercenTips(modelData);
    }

    /// <summary>
    /// A soul item has no server record, so its name is shown at level 1 and its stars, skills and
    /// attributes come from the base mercenary model.
    /// </summary>
    public void SetData(MercenHunItemModel _hunModel)
    {
        CloseOtherDeatil();

        this.currHunModel = _hunModel;

        VerfyTipsForMercenHun();
        //name
        ShowMercenName(currHunModel.mercenModel, 1);
        ShowMercen3DObj(currHunModel.mercenModel);

        ShowStar();
        ShowElement(currHunModel.mercenModel);
        SetSkill(currHunModel.mercenModel);
        SetAttr();

        SetMercenTips(currHunModel.mercenModel);
    }

    /// <summary>
    /// 设置英雄名字
    /// </summary>
    /// <param name="_mercenModel"></param>
    public void ShowMercenName(HKMercenModel _mercenModel, int _level)
    {
        // Each localized name part is followed by a space, so parts "A" and "B" become "A B ". The
        // grade colour tag wraps the name and the level follows in fixed colours.
        StringBuilder tempNameBuilder = new StringBuilder();
        for (int i = 0; i < _mercenModel.m_name_i18n.Length; i++)
        {
            tempNameBuilder.AppendFormat("{0} ", _mercenModel.m_name_i18n[i]);
        }
        labelMercenName.text = string.Format("[{0}]{1}[-]   [7eabd8]Lv.[c7e8ef]{2}"
            , HKItemDefine.getGradeFontColor_Str((byte)_mercenModel.grade),
            tempNameBuilder.ToString(),
            _level);
    }


    //显示3D模型
    public void ShowMercen3DObj(HKMercenModel _mercenModel)
    {
        DestroyM_3dModelObject();
        // A voice clip plays only when the model lists one; the returned object is kept so
        // StopAudio can end it later.
        if (_mercenModel.mercen_audio.Length > 0)
        {
            currMercenAudio = HKAudio.Play(_mercenModel.mercen_audio, 1f);
        }

        m_3dMercenLModel = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddMercenToUI(_mercenModel.id, 1, "HKSpriteLayer");
        if (null != m_3dMercenLModel.projectShadowEffect)
        {
            // The projected shadow is turned off while the model is in the UI;
            // DestroyM_3dModelObject turns it back on before returning the model.
            m_3dMercenLModel.projectShadowEffect.gameObject.SetActive(false);
        }

        m_3dMercenLModel.HKTransform.parent = m_MercenGameObject.transform;
        m_3dMercenLModel.HKTransform.localScale = _mercenModel.ui_scale_vector3;

        // These two lines reduce to x = 0.06 × z. Example: z = 15 gives angle 15/30 = 0.5, then
        // 0.9/0.5 − 0.9 = 0.9, so the model is placed at local x = −0.9.
        float angle = 15.0f / (_mercenModel.ui_position_vector3.z + 15.0f);//模型3D角度为15度
        angle = (0.9f / angle) - 0.9f;
        //英雄本身的坐标偏移，原点是在UI坐标原点
        m_3dMercenLModel.HKTransform.localPosition = new Vector3(-angle, _mercenModel.ui_position_vector3.y, _mercenModel.ui_position_vector3.z);
        m_3dMercenLModel.HKTransform.localEulerAngles = _mercenModel.ui_angle_vector3;
        // Gives the drag-to-rotate listener the new model so it turns the right object.
        xuanzhuan3D.model_3d = m_3dMercenLModel.HKTransform.gameObject;
    }

    public void ShowElement(HKMercenModel _mercenModel)
    {
        CommonTools.SetButtonSpriteName(this.btnElement, HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetIconNameByElement(_mercenModel.element));
        if (!isShowMercenHun)
        {
            m_LabelElement.text = CommonTools.GetMercenElement(_mercenModel);
        }
        else
        {
            // In soul mode the element name is used with a literal "1" appended, instead of the
            // owned-mercenary text from GetMercenElement.
            m_LabelElement.text = CommonTools.GetMercenElementName(_mercenModel) + "1";
        }
    }

    public void ShowStar()
    {
        int tempStarCount = 0;
        if (!isShowMercenHun)
        {
            // Soul items always show zero stars; an owned mercenary with starServer 3 and a list
            // of 5 lights indices 0 to 2 at 105 px and greys indices 3 and 4 at 100 px.
            tempStarCount = currData != null ? currData.starServer : 0;
        }
        else
        {
            tempStarCount = 0;
        }

        for (int i = 0; i < m_starList.Count; ++i)
        {
            m_starList[i].spriteName = tempStarCount > i ? "UI_Victory_Star" : "UI_Victory_Star_Gary";
            int tempSize = tempStarCount > i ? 105 : 100;
            m_starList[i].height = tempSize;
            m_starList[i].width = tempSize;
        }
    }

    public void SetMercenTips(HKMercenModel _mercenModel)
    {
        this.m_LabelMercenTips.text = string.Format("【{0}】", _mercenModel.tips);
    }

    /// <summary>
    /// Owned mercenaries show server-computed stats and power; soul items show base model stats
    /// with power recomputed locally.
    /// </summary>
    public void SetAttr()
    {
        if (!isShowMercenHun)
        {
            max_hp.text = currData.hp.ToString();
            attack.text = currData.attack.ToString();
            defence.text = currData.defense.ToString();
            crt.text = currData.critical.ToString();
            crt_resistance.text = currData.critical_break.ToString();
            crt_magnification.text = currData.critical_multiple.ToString();
            crt_magnification_reduction.text = currData.critical_break_multiple.ToString();
            powerValue.text = currData.PowerValue.ToString();
        }
        else
        {
            max_hp.text = currHunModel.mercenModel.hp.ToString();
            attack.text = currHunModel.mercenModel.attack.ToString();
            defence.text = currHunModel.mercenModel.defence.ToString();
            crt.text = currHunModel.mercenModel.critical.ToString();
            crt_resistance.text = currHunModel.mercenModel.critical_break.ToString();
            crt_magnification.text = currHunModel.mercenModel.critical_multiple.ToString();
            crt_magnification_reduction.text = currHunModel.mercenModel.critical_break_multiple.ToString();

            // Power config rows 1 and 9 to 14 give a weight for each of the seven stats. Example:
            // hp 1000 × 0.1 plus attack 200 × 2 gives 500, and the int cast below drops any
            // fraction of the total.
            float hpPowerValue = currHunModel.mercenModel.hp * HKSingletonMonoBehaviour<HKPowerConfigModelDataManager>.GetInstance().GeTablePowerConfigModel(1).exchange_value;
            float attackPowerValue = currHunModel.mercenModel.attack * HKSingletonMonoBehaviour<HKPowerConfigModelDataManager>.GetInstance().GeTablePowerConfigModel(9).exchange_value;
            float defencePowerValue = currHunModel.mercenModel.defence * HKSingletonMonoBehaviour<HKPowerConfigModelDataManager>.GetInstance().GeTablePowerConfigModel(10).exchange_value;
            float criticalPowerValue = currHunModel.mercenModel.critical * HKSingletonMonoBehaviour<HKPowerConfigModelDataManager>.GetInstance().GeTablePowerConfigModel(11).exchange_value;
            float criticalbreakPowerValue = currHunModel.mercenModel.critical_break * HKSingletonMonoBehaviour<HKPowerConfigModelDataManager>.GetInstance().GeTablePowerConfigModel(12).exchange_value;
            float criticalmultiplePowerValue = currHunModel.mercenModel.critical_multiple * HKSingletonMonoBehaviour<HKPowerConfigModelDataManager>.GetInstance().GeTablePowerConfigModel(13).exchange_value;
            float criticalbreaemultiplePowerValue = currHunModel.mercenModel.critical_break_multiple * HKSingletonMonoBehaviour<HKPowerConfigModelDataManager>.GetInstance().GeTablePowerConfigModel(14).exchange_value;
            int tempPowerValue = (int)(hpPowerValue + attackPowerValue + defencePowerValue + criticalPowerValue + criticalbreakPowerValue + criticalmultiplePowerValue + criticalbreaemultiplePowerValue);
            powerValue.text = tempPowerValue.ToString();

        }
    }

    /// <summary>
    /// 设置光环部分相关
    /// </summary>
    public void SetHalo(bool isUpgradeMercenListTips = false)
    {
        // A halo id above 0 means the mercenary has a halo; otherwise the placeholder is shown,
        // and the tip sprite tells whether one can be obtained.
        bool isHaveHalo = this.currData.haloId > 0;
        this.m_SpriteHalo.gameObject.SetActive(isHaveHalo);
        this.noHaveHaloObj.gameObject.SetActive(!isHaveHalo);
        if (isHaveHalo)
        {
            //显示名字和图片
            HKMercenHalo mercenHaloModel = HKSingletonMonoBehaviour<HKMercenHaloManager>.GetInstance().GetMercenHaloById(currData.haloId, currData.haloLevel);
            this.m_LabelHalo.text = mercenHaloModel.halo_name_i18n;
            HKIconManager.SetImage(this.m_SpriteHalo, HKAtlasDefine.SKILL_ICON, mercenHaloModel.icon);
            //验证光环是否可以升级
            this.m_SpriteHaloTips.gameObject.SetActive(HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().VerifyMercenHalo(currData, isUpgradeMercenListTips));
        }
        else
        {
            //验证光环是否可以获得
            this.m_SpriteHaloTips.gameObject.SetActive(HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().VerifyMercenGetHalo(currData, isUpgradeMercenListTips));
        }
    }

    /// <summary>
    /// 设置英雄符文技能
    /// </summary>
    /// <param name="_mercenModel"></param>
    private void SetSkill(HKMercenModel _mercenModel)
    {
        HKMercenSkillItem tempCurrMercenSkillItem;
        // The model's skill field is a '#'-separated id list, so "101#205" yields two skill slots.
        string[] tempSkillIds = _mercenModel.skill.Split('#');
        int level = 0;
        for (int j = 0; j < tempSkillIds.Length; j++)
        {
            // Existing slot items are reused in order; a prefab is loaded only when there are more
            // skills than items, and its click handler is added once, at creation.
            if (j < this.m_skillList.Count)
            {
                tempCurrMercenSkillItem = this.m_skillList[j];
            }
            else
            {
                GameObject itemobj = HKResLoad.GetInstance().Load("MercenSkillItem", true, AssetBundleType.Prefab, "HKUI/Prefab/Mercen") as GameObject;
                tempCurrMercenSkillItem = itemobj.GetComponent<HKMercenSkillItem>();
                tempCurrMercenSkillItem.transform.parent = this.m_skillGameObject.transform;
                tempCurrMercenSkillItem.transform.localScale = Vector3.one;
                UIEventListener.Get(itemobj).onClick += OnMercenSkillClick;
                this.m_skillList.Add(tempCurrMercenSkillItem);
            }
            tempCurrMercenSkillItem.gameObject.SetActive(true);
            // The default name is the id times 10; a learned skill is renamed below, with the
            // first slot named "FirstSkill".
            tempCurrMercenSkillItem.gameObject.name = (int.Parse(tempSkillIds[j]) * 10).ToString();

            if (!isShowMercenHun)
            {
                // The level is reset for each skill, so an id with no matching spell entry shows
                // as not learned at level 0.
                level = 0;
                for (int i = 0; i < currData.spellCount; ++i)
                {
                    KeyValuePair<int, int> data = currData.spellData[i];
                    // Matching compares the spell key as a string with the raw id text, so both
                    // must be written the same way.
                    if (data.Key.ToString() == tempSkillIds[j])
                    {
                        level = data.Value;
                        tempCurrMercenSkillItem.gameObject.name = j == 0 ? "FirstSkill" : tempSkillIds[j];
                        break;
                    }
                }
                tempCurrMercenSkillItem.SetData(int.Parse(tempSkillIds[j]), level, level > 0, true);
                tempCurrMercenSkillItem.ShowTips(level > 0, this.currData, int.Parse(tempSkillIds[j]), level);
            }
            else
            {
                // Soul items show every skill at level 1 with the upgrade tip hidden, since there
                // is no owned progress to check.
                level = 1;
                tempCurrMercenSkillItem.SetData(int.Parse(tempSkillIds[j]), level, level > 0, true);
                tempCurrMercenSkillItem.spriteTips.gameObject.SetActive(false);
            }
        }
        // Leftover items beyond the current skill count are hidden and lose their spell model, so
        // a mercenary with fewer skills does not show stale slots.
        if (tempSkillIds.Length < this.m_skillList.Count)
        {
            for (int i = tempSkillIds.Length; i < this.m_skillList.Count; ++i)
            {
                this.m_skillList[i].currSpellModel = null;
                this.m_skillList[i].gameObject.SetActive(false);
            }
        }

        //重置布局
        this.m_skillGameObject.Reposition();
    }

    /// <summary>
    /// Stops the voice, turns the shadow back on and returns the model to the sprite manager, then
    /// clears the rotation target.
    /// </summary>
    public void DestroyM_3dModelObject()
    {
        //停止声音
        StopAudio();
        if (m_3dMercenLModel != null)
        {
            if (null != this.m_3dMercenLModel.projectShadowEffect)
            {
                this.m_3dMercenLModel.projectShadowEffect.gameObject.SetActive(true);
            }
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().RecoverMercenl(m_3dMercenLModel);
        }
        if (xuanzhuan3D.model_3d != null)
        {
            xuanzhuan3D.model_3d = null;
        }

    }


    /// <summary>
    /// 技能面板点击效果
    /// </summary>
    /// <param name="go"></param>
    private void OnMercenSkillClick(GameObject go)
    {
        HKAudio.Play("Sound_UI_Window_FlyIn");

        // Clicking the skill that is already open closes the panel instead of reloading it, which
        // works because OnCloseBtnClick resets currId to 0.
        HKMercenSkillItem tempSkill = go.GetComponent<HKMercenSkillItem>();
        if (this.m_mercenSkill.gameObject.activeInHierarchy && tempSkill.currSpellModel.id == this.m_mercenSkill.currId)
        {
            OnCloseBtnClick(this.m_mercenSkill.m_btnClose);
            return;
        }

        // Mirror of the close animation: the panel snaps to x=980 and slides to the origin over
        // 0.2 s while the halo panel and right column are hidden.
        this.m_mercenSkill.transform.DOLocalMove(new Vector3(980, 0, 0), 0.2f, false).From();
        this.m_mercenSkill.transform.DOLocalMove(new Vector3(0, 0, 0), 0.2f, false).SetEase(Ease.InOutCubic);

        this.m_mercenHaloDetail.gameObject.SetActive(false);
        this.rightGameobject.gameObject.SetActive(false);
        this.spriteLine.gameObject.SetActive(false);
        this.m_mercenSkill.gameObject.SetActive(true);
        if (!isShowMercenHun)
        {
            // Owned mode passes the mercenary id, record and whether the skill is learned; soul
            // mode passes only the spell model.
            this.m_mercenSkill.SetData(currData.id, tempSkill.currSpellModel, tempSkill.isGetSkill, currData);
        }
        else
        {
            this.m_mercenSkill.SetMercenHunData(tempSkill.currSpellModel);
        }
    }

    private void OnShowMercenHalo(GameObject go)
    {
        // Halos belong only to owned mercenaries, so the click is ignored in soul mode.
        if (isShowMercenHun)
        {
            return;
        }
        HKAudio.Play("Sound_UI_Window_FlyIn");
        // A second click while the halo panel is open closes it whatever was clicked, making the
        // icon a toggle.
        if (this.m_mercenHaloDetail.gameObject.activeInHierarchy)
        {
            OnCloseBtnClick(this.m_mercenHaloDetail.m_btnClose);
            return;
        }

        this.m_mercenHaloDetail.transform.DOLocalMove(new Vector3(980, 0, 0), 0.2f, false).From();
        this.m_mercenHaloDetail.transform.DOLocalMove(new Vector3(0, 0, 0), 0.2f, false).SetEase(Ease.InOutCubic);
        this.m_mercenSkill.gameObject.SetActive(false);
        this.rightGameobject.gameObject.SetActive(false);
        this.spriteLine.gameObject.SetActive(false);
        this.m_mercenHaloDetail.gameObject.SetActive(true);
        if (currData.haloId > 0)
        {
            HKMercenHalo mercenHaloModel = HKSingletonMonoBehaviour<HKMercenHaloManager>.GetInstance().GetMercenHaloById(currData.haloId, currData.haloLevel);
            this.m_mercenHaloDetail.SetData(currData.id, mercenHaloModel, currData);
        }
        else
        {
            // With no halo a null model is passed, so the detail panel receives only the mercenary
            // id and record.
            this.m_mercenHaloDetail.SetData(currData.id, null, currData);
        }
    }

    /// <summary>
    /// 技能升级成功之后
    /// </summary>
    public void SkillUpGrade(int _mercenId, int _tempSpellId, int _tempSpellLevel)
    {
        // Updates from another mercenary are ignored, and so are updates before any skill item
        // exists, which means SetData has not built the skill list yet.
        if (currData.id != _mercenId)
        {
            return;
        }
        if (m_skillList.Count == 0)
        {
            return;
        }

        SetSkill(currData.model);
        SetAttr();
        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().ShowTipsForMercenList();
        // The open skill panel is refreshed only if it shows the spell that was just upgraded; the
        // slot list and stats are refreshed either way.
        if (!this.m_mercenSkill.gameObject.activeInHierarchy || this.m_mercenSkill.currId != _tempSpellId)
        {
            return;
        }
        this.m_mercenSkill.SetDataForUpGrade(_mercenId, _tempSpellId, _tempSpellLevel, currData);
    }

    /// <summary>
    /// 光环升级返回
    /// </summary>
    /// <param name="tempBaseData"></param>
    public void UpgradeHaloBack(HKMercenBaseData tempBaseData)
    {
        // Only applies to the displayed mercenary, and only while the halo panel is open;
        // otherwise the next SetHalo call picks up the new level.
        if (this.currData.id != tempBaseData.id)
        {
            return;
        }
        if (!this.m_mercenHaloDetail.gameObject.activeInHierarchy)
        {
            return;
        }
        this.m_mercenHaloDetail.SetDataForUpGrade(tempBaseData);
    }

    /// <summary>
    /// 更换忠诚度
    /// </summary>
    /// <param name="_mercenId"></param>
    /// <param name="_mercenLoyalty"></param>
    public void ChangeLoyaltyForBack(int _mercenId, int _mercenLoyalty)
    {
    }

    public void SetMercen3DActive(bool b)
    {
        m_MercenGameObject.SetActive(b);
    }

    /// <summary>
    /// Soul mode hides the fight button, halo tip, owned-only functions and the soul list button,
    /// and shows the soul functions instead.
    /// </summary>
    public void ChangeActiveForIsMercenHun()
    {
        fightBtn.gameObject.SetActive(!isShowMercenHun);
        spriteHaloTipsObj.gameObject.SetActive(!isShowMercenHun);
        mercenFunctionsObj.gameObject.SetActive(!isShowMercenHun);
        mercenHunFunctionsObj.gameObject.SetActive(isShowMercenHun);
        btnHun.gameObject.SetActive(!isShowMercenHun);
        // Soul mode forces the no-halo placeholder. Leaving soul mode does not restore the halo
        // icon here; SetHalo does that on the next owned SetData.
        if (isShowMercenHun)
        {
            this.m_SpriteHalo.gameObject.SetActive(false);
            this.noHaveHaloObj.gameObject.SetActive(true);
        }
    }
}
