/*
 * Draws one row of an NGUI employee list from an HKEmployeeVo and keeps its overlays in step with
 * battle state. The list passes data in through OnSetItemData, which forwards to SetData. SetData
 * first blanks the row through HideAll, then fills the parts for a Mercen or Turned entry, and
 * finally reapplies selection and the name. Fighting, death, forbidden and cooldown are separate
 * switches that callers flip afterwards. Update then animates the cooldown mask and, while
 * fighting, copies the live hp of spriteL into the health bar.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 佣兵列表组件
/// </summary>
public class HKEmployeeItem : BaseListItem
{
    #region Unity变量
    /// <summary>
    /// 名称
    /// </summary>
    public UILabel nameLabel;
    /// <summary>
    /// 等级
    /// </summary>
    public UILabel levelTitleLabel;
    /// <summary>
    /// 等级值
    /// </summary>
    public UILabel levelLabel;
    /// <summary>
    /// 队伍值
    /// </summary>
    public UILabel fightLabel;
    /// <summary>
    /// 元素标签
    /// </summary>
    public UILabel magicLabel;
    /// <summary>
    /// 职业标签
    /// </summary>
    public UILabel jobLabel;
    /// <summary>
    /// 光环文字
    /// </summary>
    public UILabel haloLabel;
    /// <summary>
    /// 光环图标
    /// </summary>
    public UISprite haloIco;
    /// <summary>
    /// 头像容器
    /// </summary>
    public UISprite headIcon;
    /// <summary>
    /// 死亡遮罩
    /// </summary>
    public UISprite deathSp;
    /// <summary>
    /// 选择框
    /// </summary>
    public UISprite selectSp;
    /// <summary>
    /// 常规状态
    /// </summary>
    public UISprite normalSp;
    /// <summary>
    /// 种族等级
    /// </summary>
    public UISprite qualitySp;
    /// <summary>
    /// 佣兵等级
    /// </summary>
    public UISprite qualityMercenSp;
    /// <summary>
    /// 元素ICON
    /// </summary>
    public UISprite element_ico;
    /// <summary>
    /// 佣兵星星
    /// </summary>
    public UIGrid star_Mercen;
    /// <summary> 
    /// 異化星星
    /// </summary>
    public GameObject star_Turned;
    /// <summary>
    /// 異化星星
    /// </summary>
    public UILabel turnedStarLabel;
    /// <summary>
    /// 星星数组
    /// </summary>
    public UISprite[] startArr;
    /// <summary>
    /// 出战遮罩
    /// </summary>
    public GameObject fightingMask;
    /// <summary>
    /// CD遮罩
    /// </summary>
    public UISprite cdMask;
    /// <summary>
    /// 禁止遮罩
    /// </summary>
    public UISprite forbidMask;
    /// <summary>
    /// 禁用时间
    /// </summary>
    public UILabel cdLabel;
    /// <summary>
    /// 血量条
    /// </summary>
    public UISlider hpBar;
    #endregion

    #region 内部变量
    /// <summary>
    /// 出战意识标志
    /// </summary>
    public bool _isFighting;
    /// <summary>
    /// 角色Id
    /// </summary>
    public string localId;
    /// <summary>
    /// 死亡状态
    /// </summary>
    public bool isDeath;
    /// <summary>
    /// 数据
    /// </summary>
    public HKEmployeeVo data;
    /// <summary>
    /// CD状态
    /// </summary>
    public bool isCD;
    /// <summary>
    /// 屏蔽状态
    /// </summary>
    public bool isForbidden;
    /// <summary>
    /// CD开始时间
    /// </summary>
    public float lastTime;
    /// <summary>
    /// CD时长
    /// </summary>
    public float cdTime = 9f;
    /// <summary>
    /// 角色动态数据
    /// </summary>
    public HKSpriteL spriteL;
    /// <summary>
    /// Filled on the first SetBlackAndWhite call and reused afterwards, so widgets added under this
    /// item later are not recolored.
    /// </summary>
    private List<UIWidget> allWidgetList = null;

    #endregion
    /// <summary>
    /// Awake replaces cdTime with the game parameter, so the 9-second field default holds only
    /// until Awake runs. The death sprite starts hidden and tinted black, which is the same black
    /// that SetBlackAndWhite keeps for it.
    /// </summary>
    void Awake()
    {
        cdTime = HKGameParam.tianti_interval;
        if (forbidMask != null)
        {
            forbidMask.gameObject.SetActive(false);
        }
        if (cdMask != null)
        {
            headIcon.gameObject.SetActive(false);
        }

        if (deathSp != null)
        {
            deathSp.gameObject.SetActive(false);
            deathSp.color = Color.black;
        }

        if (selectSp != null)
        {
            selectSp.gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        //CD刷新
        if (isCD)
        {
            // This is the time elapsed since ShowCDEffect stamped lastTime. The mask shrinks with
            // the remaining share: with cdTime 9 and 3 seconds gone, fillAmount is 6/9, about
            // 0.67.
            float timer = Time.time - lastTime;
            if (timer < cdTime)
            {
                if (cdMask != null)
                {
                    cdMask.fillAmount = (cdTime - timer) / cdTime;
                }

                if (cdLabel != null)
                {
                    // The label is cleared every frame while the cooldown runs, so the number that
                    // ShowCDEffect writes lasts only until the next Update.
                    cdLabel.text = string.Empty;
                }
            }
            else
            {
                // Once the full cdTime has passed, the flag drops and the mask hides, so this
                // branch runs once per cooldown.
                isCD = false;
                if (cdMask != null)
                {
                    cdMask.gameObject.SetActive(false);
                }
            }
        }

        //如果出战,更新UI血量UI
        if (spriteL != null && hpBar != null && isFighting)
        {
            // A dead sprite is skipped, so the bar keeps its last value. The casts force float
            // division; for example, hp 150 of hp_max 300 gives 0.5.
            if (!spriteL.IsDead())
                hpBar.value = (float)spriteL.Data.hp / (float)spriteL.Data.hp_max;
        }
    }

    /// <summary>
    /// An object that is not an HKEmployeeVo becomes null through the as cast, and SetData then
    /// leaves the row in its blank, unselected state.
    /// </summary>
    public override void OnSetItemData(int index, object obj)
    {
        base.OnSetItemData(index, obj);
        SetData(obj as HKEmployeeVo);
    }

    /// <summary>
    /// 隐藏所有的组件
    /// </summary>
    public void HideAll()
    {
        // Masks, icons, stars and grade sprites are hidden or disabled and texts are emptied, then
        // SetDeathState(false) removes the death overlay. The select frame, fight label, fighting
        // mask and health bar are not touched here; SetData resets them itself through isFighting
        // and SetSelectState.
        if (cdMask != null)
        {
            cdMask.gameObject.SetActive(false);
        }
        if (forbidMask != null)
        {
            forbidMask.gameObject.SetActive(false);
        }
        if (qualitySp != null)
        {
            qualitySp.enabled = false;
        }
        if (qualityMercenSp != null)
        {
            qualityMercenSp.enabled = false;
        }
        if (headIcon != null)
        {
            headIcon.enabled = false;
            headIcon.gameObject.SetActive(false);
        }
        if (nameLabel != null)
        {
            nameLabel.text = string.Empty;
        }
        if (levelLabel != null)
        {
            levelLabel.text = string.Empty;
        }
        if (levelTitleLabel != null)
        {
            levelTitleLabel.enabled = false;
        }
        if (fightLabel != null)
        {
            fightLabel.enabled = false;
        }
        if (haloLabel != null)
        {
            haloLabel.text = string.Empty;
        }
        if (magicLabel != null)
        {
            magicLabel.text = string.Empty;
        }
        if (jobLabel != null)
        {
            jobLabel.text = string.Empty;
        }
        if (star_Mercen != null)
        {
            star_Mercen.gameObject.SetActive(false);
        }
        if (star_Turned != null)
        {
            star_Turned.SetActive(false);
        }
        if (element_ico != null)
        {
            element_ico.gameObject.SetActive(false);
        }
        if (haloIco != null)
        {
            haloIco.enabled = false;
        }
        SetDeathState(false);
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    public void SetData(HKEmployeeVo voData)
    {
        // The stored reference is the one that Refresh, SetName and SetBlackAndWhite read later.
        // Setting isFighting through its property also hides the fighting mask and the health bar.
        this.data = voData;
        this.isFighting = false;

        HideAll();
        ShowForbiddenMask(false);

        // Data is null at this point, so SetSelectState only hides the select frame and the fight
        // label.
        if (this.data == null)
        {
            this.SetSelectState(false);
            return;
        }

        //这两个组件相对特殊，整个列表都会用到
        if (headIcon != null)
        {
            // The head container is switched back on for every non-null entry, including Hero,
            // which has no case below and so gets only selection and an empty level.
            headIcon.enabled = true;
            headIcon.gameObject.SetActive(true);
        }

        string tempNameStr = string.Empty;
        string tempLevelStr = string.Empty;
        switch (voData.type)
        {
            case EmployeeType.Mercen:
                // A Mercen entry without mercenData keeps everything HideAll cleared and ends with
                // an empty level text.
                if (data.mercenData != null)
                {
                    if (levelTitleLabel != null)
                    {
                        levelTitleLabel.enabled = true;
                    }

                    HKMercenModel model = data.mercenData.model;

                    if (headIcon != null)
                    {
                        HKIconManager.SetImage(headIcon, HKAtlasDefine.MERCEN_ICON, model.icon);
                    }
                    if (qualitySp != null)
                    {
                        HKIconManager.SetImage(qualitySp, HKAtlasDefine.COMMON_ICON,
                                               HKItemDefine.getGradeImg((byte)data.mercenData.model.grade));
                    }
                    if (qualityMercenSp != null)
                    {
                        HKIconManager.SetImage(qualityMercenSp, HKAtlasDefine.COMMON_ICON,
                                               HKItemDefine.GetMercenGradeIcon((byte)model.grade));
                    }
                    if (star_Mercen != null)
                    {
                        star_Mercen.gameObject.SetActive(true);
                        // startArr must be assigned whenever star_Mercen is. Sprite i shows while
                        // i is below starServer, so starServer 3 with five sprites lights the
                        // first three. repositionNow makes the grid lay out its visible children
                        // again.
                        for (int i = 0; i < startArr.Length; i++)
                        {
                            startArr[i].gameObject.SetActive(i < data.mercenData.starServer);
                        }

                        star_Mercen.repositionNow = true;

                    }
                    if (element_ico != null)
                    {
                        element_ico.gameObject.SetActive(true);
                        element_ico.spriteName = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetIconNameByElement(model.element);
                    }
                    if (magicLabel != null)
                    {
                        magicLabel.text = CommonTools.GetMercenElement(data.mercenData);
                    }
                    if (jobLabel != null)
                    {
                        jobLabel.text = string.Format("【{0}】", model.tips);
                    }
                    // A haloId of 0 or less means no halo, so the halo label stays as empty as
                    // HideAll left it.
                    if (data.mercenData.haloId > 0)
                    {
                        HKMercenHalo mercenHalo =
                            HKSingletonMonoBehaviour<HKMercenHaloManager>.GetInstance().GetMercenHaloById
                            (data.mercenData.haloId, data.mercenData.haloLevel);
                        if (haloLabel != null)
                        {
                            haloLabel.text = mercenHalo.halo_name_i18n;
                        }
                        if (haloIco != null)
                        {
                            HKIconManager.SetImage(haloIco, HKAtlasDefine.SKILL_ICON, mercenHalo.icon);
                        }
                    }

                    // The level number is wrapped in NGUI color markup, and [-] closes the color.
                    tempLevelStr = "[c7e8ef]" + data.mercenData.level + "[-]";
                    tempNameStr = model.m_name_i18n;
                }
                break;
            case EmployeeType.Turned:
                if (qualitySp != null)
                {
                    qualitySp.enabled = true;
                }
                if (star_Turned != null)
                {
                    star_Turned.SetActive(true);
                }

                // Turned entries show their stars through turnedStarLabel instead of a level, so
                // the level text is emptied.
                tempLevelStr = string.Empty;
                if (turnedStarLabel != null)
                {
                    turnedStarLabel.text = data.turnedData.StarCount + (string.Empty);
                }
                if (qualitySp != null)
                {
                    byte hkItemData = 1;
                    // turned_level picks the grade passed to getGradeImg: 25 gives 5, 15 gives 4,
                    // and 10 or below gives 3. The starting value of 1 is always overwritten.
                    if (data.turnedData.turned_level > 20)
                    {
                        hkItemData = 5;
                    }
                    else if (data.turnedData.turned_level > 10)
                    {
                        hkItemData = 4;
                    }
                    else
                    {
                        hkItemData = 3;
                    }

                    HKIconManager.SetImage(qualitySp, HKAtlasDefine.COMMON_ICON,
                        HKItemDefine.getGradeImg(hkItemData));
                }
                if (headIcon != null)
                {
                    // turned_type is cast to a player state to choose the head icon and passed
                    // unchanged for the element icon. The element icon is refreshed only when
                    // headIcon is assigned.
                    string iconName = HKIconDefine.GetHeadIconNameByElement((HKSpriteDefine.HKPlayerState)data.turnedData.turned_type);
                    HKIconManager.SetImage(headIcon, HKAtlasDefine.MERCEN_ICON, iconName);

                    if (element_ico != null)
                    {
                        element_ico.gameObject.SetActive(true);
                        element_ico.spriteName = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetIconNameByElement(data.turnedData.turned_type);
                    }
                }


                break;
        }

        // Selection is read back from the data, so a Refresh keeps it. The name is set after the
        // type branch so it gets that type's color.
        SetSelectState(data.isSelect);
        SetName(voData.type);
        if (levelLabel != null)
        {
            levelLabel.text = tempLevelStr;
        }
    }

    /// <summary>
    /// Mercen names take the grade font color. Turned names get their color from an element markup
    /// prefix. Hero leaves the label as HideAll emptied it.
    /// </summary>
    private void SetName(EmployeeType _type)
    {
        switch (_type)
        {
            case EmployeeType.Mercen:
                if (nameLabel != null && data.mercenData != null)
                {
                    nameLabel.color = HKItemDefine.getGradeFontColor((byte)data.mercenData.model.grade);
                    nameLabel.text = data.mercenData.model.m_name_i18n;
                }
                break;
            case EmployeeType.Turned:
                if (nameLabel != null)
                {
                    // The tint goes back to white with its alpha kept, so a grey left by
                    // SetBlackAndWhite does not linger and the markup prefix decides the color.
                    nameLabel.color = new Color(1, 1, 1, nameLabel.color.a);
                    HKSpriteDefine.HKPlayerState temp = (HKSpriteDefine.HKPlayerState)data.turnedData.turned_type;
                    HKSpriteDefine.HKElementDefine define = HKSpriteDefine.GetElmentByPlayerState(temp);
                    // Chain: turned_type becomes a player state, then an element, then the color
                    // prefix from ElementsFontColor. The trailing [-] closes that color.
                    nameLabel.text = HKUIDefine.ElementsFontColor[define] + data.turnedData.name_i18n + "[-]";
                }
                break;
            case EmployeeType.Hero:
                break;
        }
    }


    /// <summary>
    /// 刷新
    /// </summary>
    public void InstallData(HKEmployeeVo voData)
    {
        // Only stores the data without redrawing; call Refresh afterwards to show it.
        this.data = voData;
    }

    /// <summary>
    /// 刷新
    /// </summary>
    public void Refresh()
    {
        // Redraws from the stored data. Because SetData goes through HideAll, this also clears
        // fighting and the death overlay.
        this.SetData(this.data);
    }

    public void SetSelectState(bool _isSelect)
    {
        if (data != null)
        {
            // The choice is written into the data because SetData later restores selection from
            // data.isSelect.
            data.isSelect = _isSelect;
        }

        if (fightLabel != null)
        {
            fightLabel.enabled = _isSelect;
        }
        if (selectSp != null)
        {
            selectSp.gameObject.SetActive(_isSelect);
        }
    }

    /// <summary>
    /// 出战状态
    /// </summary>
    public bool isFighting
    {
        get { return _isFighting; }
        // The fighting mask and health bar follow this flag, and Update only moves the bar while
        // it is true.
        set
        {
            _isFighting = value;

            //显示出战遮罩
            if (fightingMask != null)
            {
                fightingMask.gameObject.SetActive(_isFighting);
            }

            //显示血量条
            if (hpBar != null)
            {
                hpBar.gameObject.SetActive(_isFighting);
            }
        }
    }


    /// <summary>
    /// 设置死亡状态
    /// </summary>
    public void SetDeathState(bool _isDeath)
    {
        // Passing true also hides stars, icons, masks and the fighting mask, and zeroes the health
        // bar, but leaves isFighting unchanged. Passing false only hides the death sprite; the
        // other parts come back through SetData. Without deathSp, only the flag changes.
        this.isDeath = _isDeath;
        if (deathSp != null)
        {
            deathSp.gameObject.SetActive(isDeath);
            if (isDeath)
            {
                if (star_Mercen != null)
                {
                    star_Mercen.gameObject.SetActive(false);
                }
                if (qualitySp != null)
                {
                    qualitySp.enabled = false;
                }
                if (headIcon != null)
                {
                    headIcon.enabled = false;
                }
                if (element_ico != null)
                {
                    element_ico.gameObject.SetActive(false);
                }
                if (forbidMask != null)
                {
                    forbidMask.gameObject.SetActive(false);
                }
                if (cdMask != null)
                {
                    cdMask.gameObject.SetActive(false);
                }
                if (hpBar != null)
                {
                    hpBar.value = 0.0f;
                    hpBar.gameObject.SetActive(false);
                }
                if (fightingMask != null)
                {
                    fightingMask.gameObject.SetActive(false);
                }
            }
        }
    }


    /// <summary>
    /// NGUI sends OnClick to the object of the clicked collider. This forwards the row to the
    /// inherited onItemClick callback when one is set.
    /// </summary>
    void OnClick()
    {
        if (onItemClick != null)
        {
            onItemClick(this);
        }
    }

    /// <summary>
    /// Starts a cooldown of cdTime seconds measured from now. Update drives the mask from then on
    /// and ends it.
    /// </summary>
    public void ShowCDEffect()
    {
        lastTime = Time.time;
        isCD = true;

        if (cdMask != null)
        {
            cdMask.gameObject.SetActive(true);
        }

        if (cdLabel != null)
        {
            cdLabel.text = cdTime.ToString();
        }
    }

    /// <summary>
    /// Stores the flag and toggles the mask. SetData calls this with false, so every redraw clears
    /// it.
    /// </summary>
    public void ShowForbiddenMask(bool isForbid)
    {
        isForbidden = isForbid;

        if (forbidMask != null)
        {
            forbidMask.gameObject.SetActive(isForbid);
        }
    }

    /// <summary>
    /// Labels other than nameLabel keep their colors. With true, the name turns mid grey and shows
    /// the plain turned name. With false, the name goes white and SetName rebuilds it with its
    /// type's color.
    /// </summary>
    public void SetBlackAndWhite(bool _isBlackAndWhite)
    {
        if (null == allWidgetList)
            allWidgetList = NGUITools.FindInChildren<UIWidget>(gameObject);
        for (int i = 0; i < allWidgetList.Count; i++)
        {
            UIWidget widget = allWidgetList[i];
            if (widget is UISprite)
            {
                // Sprites go black or white and keep their alpha, so white restores the normal
                // tint; the death overlay stays black.
                widget.color = (_isBlackAndWhite || widget == deathSp) ?
                    new Color(0, 0, 0, allWidgetList[i].color.a) : new Color(1, 1, 1, allWidgetList[i].color.a);
            }
            else if (widget is UILabel)
            {
                if (widget == nameLabel)
                {
                    if (_isBlackAndWhite)
                    {
                        // The turned name is written without color markup, so this grey tint is
                        // what shows.
                        nameLabel.color = new Color(0.49803922f, 0.49803922f, 0.49803922f, nameLabel.color.a);
                        nameLabel.text = data.turnedData.name_i18n;
                    }
                    else
                    {
                        widget.color = new Color(1, 1, 1, allWidgetList[i].color.a);
                        SetName(data.type);
                    }
                }
            }
        }
    }

}
