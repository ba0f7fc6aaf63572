/*
 * Shows one slot of the role list: SetData either fills in a hero's head icon, name, level, power
 * and experience bar, or, when given null, shows only the create button. Clicks on the head icon
 * and on the create button go out through two public delegates; nothing happens if a delegate is
 * not assigned.
 */
using UnityEngine;
using DG.Tweening;

public class HKUISelectRoleItem : MonoBehaviour
{

    public GameObject showHeroObj;

    public UISprite spriteHero;
    public UILabel labelName;
    public UILabel labelLV;
    public UILabel labelGS;
    public UISprite spriteExp;

    /// <summary>
    /// 创建英雄按钮
    /// </summary>
    public UIButton btnAddRole;

    [HideInInspector]
    public HKHeroData currData;


    private void Start()
    {
        UIEventListener.Get(spriteHero.gameObject).onClick += OnSpiretHeroClick;
        EventDelegate.Add(btnAddRole.onClick, OnBtnClick);
    }

    private void OnSpiretHeroClick(GameObject go)
    {
        // Checks that the event came from the head icon before passing on the stored hero data.
        if (go == spriteHero.gameObject)
        {
            if (null == OnSpriteHeroClick)
            {
                return;
            }
            OnSpriteHeroClick(currData);
        }
    }

    private void OnBtnClick()
    {
        // UIButton.current identifies which button fired, so only the create button raises
        // OnCreateHeroClick.
        UIButton btn = UIButton.current;
        if (btn == btnAddRole)
        { 
            if (null == OnCreateHeroClick)
                return;
            OnCreateHeroClick();
        }
    }

    public void SetData(HKHeroData data)
    {
        currData = data;
        // Null data hides the hero display and shows the create button instead.
        bool hasData = null != data;

        showHeroObj.SetActive(hasData);
        btnAddRole.gameObject.SetActive(!hasData);

        if (false == hasData)
            return;

        string headIconName = HKIconDefine.getHeadIconByOcc(data.occupation);
        HKIconManager.SetImage(spriteHero, HKAtlasDefine.COMMON_ICON, headIconName, false);

        labelName.text = data.m_name_i18n;
        labelLV.text = data.level.ToString();
        labelGS.text = data.power.ToString();

        float expMin = 0.9f;
        float expMax = 0.34f;
        float expMid = 0.0f;

        // Experience ratio 0-1 is mapped linearly onto a fill of 0.34-0.9. Example: 50 of 100
        // gives 0.34 + 0.56 × 0.5 = 0.62.
        float percent = data.curr_exp / (float)data.LvMaxExp;
        expMid = expMax + (expMin - expMax) * percent;
        spriteExp.fillAmount = expMid;
    }

    public delegate void OnSpriteHeroClickDelegate(HKHeroData data);


    public delegate void OnCreateHeroClickDelegate();

    /// <summary>
    /// Receives the slot's current hero data when the head icon is clicked.
    /// </summary>
    public OnSpriteHeroClickDelegate OnSpriteHeroClick;

    /// <summary>
    /// 点击创建英雄按钮的时候触发
    /// </summary>
    public OnCreateHeroClickDelegate OnCreateHeroClick;
}
