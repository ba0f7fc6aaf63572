/*
 * Builds one collapsible group of titles. Init creates a unit per child, sorted by
 * title_group_index, and stores each unit back on its TitleUnit. It then shows all units, or for
 * JustShowOne groups only the one picked by ShowJustOne. The open or closed state lives in the
 * group's isUIOpen and is toggled by clicks. Every change asks the parent UITable to reposition so
 * the groups below move.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 某种称号集合
/// </summary>
public class HKUITitleGroup : MonoBehaviour
{
    public UILabel GroupName;
    public UISprite DropDownIcon;

    public UIGrid ChildrenRoot;
    public HKUITitleUnit TitleUnitPre;

    public UITable MyRoot;

    /// <summary>
    /// The group model from Init. ShowJustOne, OpenList, CloseList and OnClick all read it, so Init
    /// must run first.
    /// </summary>
    HKTitleSystemDefine.TitleGroup data;

    public void Init(HKTitleSystemDefine.TitleGroup _group)
    {
        HKFindTools.DestoryAllChildren(ChildrenRoot.transform);
        GameObject unitObject = null;

        // Sorted by title_group_index, lowest first.
        List<HKTitleSystemDefine.TitleUnit> list = _group.Children.Values.OrderBy(e => e.model.title_group_index).ToList();

        for (int i = 0; i < list.Count; i++)
        {
            HKTitleSystemDefine.TitleUnit item = list[i];
            unitObject = NGUITools.AddChild(ChildrenRoot.gameObject, TitleUnitPre.gameObject);
            item.UiUnit = unitObject.GetComponent<HKUITitleUnit>();
            item.UiUnit.SetData(item);
            // In JustShowOne groups the units start inactive, and ShowJustOne activates one of
            // them.
            if (!_group.JustShowOne)
            {
                unitObject.gameObject.SetActive(true);
            }
        }
        ChildrenRoot.repositionNow = true;

        GroupName.text = _group.name;

        // ShowJustOne reads data, so it has to be assigned before that call.
        data = _group;
        if (data.JustShowOne)
        {
            ShowJustOne();
        }

        // New groups start expanded.
        OpenList();
        // The table repositions once more 0.05 seconds later, on top of the immediate request made
        // in OpenList.
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(0.05f, () =>
        {//这个特效贼不靠谱，无奈啊
            MyRoot.repositionNow = true;
        });
    }

    /// <summary>
    /// 当只能显示一个的时候，不想显示其他的。要找最新获取的
    /// </summary>
    public void ShowJustOne()
    {
        HKTitleSystemDefine.TitleUnit showUnit = null;
        HKTitleSystemDefine.TitleUnit defaultUnit = null;
        // Picks the obtained title with the highest model.id. If none is obtained, it falls back
        // to the first child in Children's enumeration order. For example, with obtained ids 3 and
        // 7, id 7 is shown.
        foreach (var item in data.Children.Values)
        {
            if (defaultUnit == null)
            {
                defaultUnit = item;
            }
            if (item.IsGet)
            {
                if (showUnit == null)
                {
                    showUnit = item;
                }
                if (item.model.id > showUnit.model.id)
                {
                    showUnit = item;
                }
            }
        }
        if (showUnit == null)
        {
            showUnit = defaultUnit;
        }
        // Relies on UiUnit having been set by Init.
        showUnit.UiUnit.gameObject.SetActive(true);
    }

    public void OpenList()
    {
        // The arrow at -180 degrees marks the group as expanded, and at -90 degrees as collapsed.
        DropDownIcon.transform.localEulerAngles = new Vector3(0f, 0f, -180f);
        data.isUIOpen = true;
        ChildrenRoot.gameObject.SetActive(true);
        MyRoot.repositionNow = true;
    }

    public void CloseList()
    {
        DropDownIcon.transform.localEulerAngles = new Vector3(0f, 0f, -90f);
        data.isUIOpen = false;
        ChildrenRoot.gameObject.SetActive(false);
        MyRoot.repositionNow = true;
    }

    public void OnClick()
    {
        if (data.isUIOpen)
        {
            CloseList();
        }
        else
        {
            OpenList();
        }
    }
}
