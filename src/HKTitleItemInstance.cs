/*
 * Fills a detail panel for one title from HKTitleDataManager and HKTitleManager: name, remaining
 * time, obtain condition or progress, property bonuses and two toggle buttons. SetData remembers
 * the title id, so a later call with no id refreshes the same title. RefreshSetButton can also be
 * called alone after a toggle. Each toggle button tells the title manager whether this title
 * should become the current one, and the background click only hides the panel.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// 称号项
/// </summary>
public class HKTitleItemInstance : MonoBehaviour {

	public HKUIKeyValueUnit m_topTitle;                     

	public HKUIKeyValueUnit m_surplusTime;
	public HKUIKeyValueUnit m_conditions;
	public HKUIKeyValueUnit m_propertyUnitPre;              

	public HKUIKeyValueUnit m_noGetTitle;                   

	public UIButton m_showTitleButton;			
	public UIButton m_setAttributeButton;
	public UIButton m_backGround;

	public UILabel m_titleNameLabel;

	public UIGrid m_grid;                                   
	/// <summary>
	/// Kept between calls, so SetData() with the default 0 refreshes the last title.
	/// </summary>
	private int m_id; //当前的ID


	void Start()
	{
		EventDelegate.Add(m_setAttributeButton.onClick,SetAttribute);
		EventDelegate.Add(m_showTitleButton.onClick,ShowTittle);
		EventDelegate.Add(m_backGround.onClick,CloseLayer);
	}

   /// <summary>
   /// 设置数据
   /// </summary>
   /// <param name="_titleId"></param>
    public void SetData(int _titleId = 0)
    {
        // 0 keeps the stored id. A missing model leaves the panel untouched and returns.
        if (_titleId != 0)
        {
            m_id = _titleId;
        }
        //1：找到称号数据
        TitleModel titleModel = HKSingletonMonoBehaviour<HKTitleDataManager>.GetInstance().GetTitleModelById(m_id);
        if (titleModel == null)
        {
            return;
        }
        this.gameObject.SetActive(true);
        HKTitleSystemDefine.TitleUnit titleUnit = HKSingletonMonoBehaviour<HKTitleManager>.GetInstance().data.getUnit(m_id);


        //2：顶部显示
        m_topTitle.SetData(titleModel.title_name_i18n, string.Empty, titleModel.title_icon);
        m_titleNameLabel.text = titleModel.title_name_i18n;

        //3：剩余时间
        m_surplusTime.SetValue(titleUnit.SurPlusTime);
        // The time icon appears only for titles with a positive valid_time.
        m_surplusTime.Icon.enabled = (titleUnit.model.valid_time > 0);

        //4：未获取字段
        m_noGetTitle.gameObject.SetActive(!titleUnit.IsGet);

        //5：条件或方式
        if (titleUnit.IsGet || titleUnit.CurrentProc == -1)
        {
            m_conditions.SetValue(titleUnit.model.title_desc_i18n);
        }
        else
        {
            m_conditions.SetValue(titleModel.title_desc_i18n + "(" + titleUnit.CurrentProc + "[2FDCD6]/[-]" + titleUnit.MaxProc + ")");
        }

        //6：属性加成
        HKFindTools.DestoryAllChildren(m_grid.transform);
        GameObject tempObj = null;
        HKUIKeyValueUnit tempKeyValue = null;
        HKPropertyType tempType = null;
        foreach (KeyValuePair<int, int> props in titleModel.PropertiesDict)
        {
            tempType = HKSpritePropertyDefine.GetPropertyType(props.Key);
            if (tempType == null)
            {
                HKDebug.Error("未定义属性ID：" + props.Key +"。看见联系小林");
                continue;
            }
            tempObj = NGUITools.AddChild(m_grid.gameObject, m_propertyUnitPre.gameObject);
            tempKeyValue = tempObj.GetComponent<HKUIKeyValueUnit>();
            tempKeyValue.SetData(tempType.keyname, "+"+props.Value);
            tempObj.SetActive(true);
        }
       
        // Grid layout is deferred to the grid's next update through repositionNow.
        m_grid.repositionNow = true;


        //7：按钮状态
        RefreshSetButton(m_id);
    }

   /// <summary>
   /// 刷新按钮状态
   /// </summary>
   /// <param name="_id"></param>
    public void RefreshSetButton(int _id)
	{
        HKTitleSystemDefine.TitleUnit titleUnit = HKSingletonMonoBehaviour<HKTitleManager>.GetInstance().data.getUnit(_id);
        // Both buttons exist only for obtained titles. Their labels then switch to stop or cancel
        // when this title is the current property title or the current shown title.
        m_showTitleButton.gameObject.SetActive(titleUnit.IsGet);
        m_setAttributeButton.gameObject.SetActive(titleUnit.IsGet);
        if (titleUnit.IsGet)
        {
            if (titleUnit.id == HKSingletonMonoBehaviour<HKTitleManager>.GetInstance().data.CurrentPropertyID)
            {
                m_setAttributeButton.GetComponentInChildren<UILabel>().text = "停用属性";
            }
            else
            {
                m_setAttributeButton.GetComponentInChildren<UILabel>().text = "启用属性";
            }
            if (titleUnit.id == HKSingletonMonoBehaviour<HKTitleManager>.GetInstance().data.CurrentShowTitleID)
            {
                m_showTitleButton.GetComponentInChildren<UILabel>().text = "取消显示";
            }
            else
            {
                m_showTitleButton.GetComponentInChildren<UILabel>().text = "启用显示";
            }
        }
	}


    /// <summary>
    /// 属性设置
    /// </summary>
    public void SetAttribute()
    {
        // The second argument is true when this title is not the current property title, so one
        // press enables it and the next press disables it.
        HKSingletonMonoBehaviour<HKTitleManager>.GetInstance().OnSettingPropertyTitle(m_id, (!(m_id == HKSingletonMonoBehaviour<HKTitleManager>.GetInstance().data.CurrentPropertyID)));
    }

    /// <summary>
    /// 称号设置
    /// </summary>
    public void ShowTittle()
    {
        // Same toggle as SetAttribute, but for the shown title: true when this title is not
        // currently shown.
        HKSingletonMonoBehaviour<HKTitleManager>.GetInstance().OnSettingShowTitle(m_id, (!(m_id == HKSingletonMonoBehaviour<HKTitleManager>.GetInstance().data.CurrentShowTitleID)));
    }
	
  
    /// <summary>
    /// Hides the panel rather than destroying it, so SetData can activate the same panel again.
    /// </summary>
    void CloseLayer()
    {
        this.gameObject.SetActive(false);
    }

}
