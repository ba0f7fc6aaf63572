/*
 * Guild hall window whose entries at index 0 (guild level) and 1 (welfare level) are each built
 * into a GuildHallItemModel from HKGuildNetData and the level tables, then drawn by an
 * HKGuildHallItem. OnOpen rebuilds the models every time. An entry's upgrade button comes back
 * through OnItemClick, which checks the hall permission and the model's upgrade flag before
 * sending the matching upgrade request.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKGuildHallWindow : HKUIWindowBase
{
    public HKGuildHallItem[] guildHallItems;
    public UIButton m_backButton;

	// Use this for initialization
	void Start () 
    {
        EventDelegate.Add(m_backButton.onClick, closeWindow);
        for (int i = 0; i < guildHallItems.Length; i++)
        {
            HKGuildHallItem item = guildHallItems[i];
            // Each entry is named by its index, which HKGuildHallItem parses back as the type
            // passed to OnItemClick.
            item.gameObject.name = i.ToString();
            item.OnUpGradeClick += OnItemClick;
        }
	}

    public override void OnOpen()
    {
        base.OnOpen();
        SetData();
    }

    public override void OnClose()
    {
        base.OnClose();
    }

    public void closeWindow()
    {
        HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().CloseTwoLevelWin(HKUIDefine.WindowType.GuildHallWindow);
    }

    private void OnItemClick(int type, GuildHallItemModel _model)
    {
        if (!HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().IsGuildHallUpGrade(true))
        {
            return;
        }
        // The tip is shown and the request skipped only when the model is blocked and also has a
        // non-empty tip text.
        if (!_model.isCanUpGrade && _model.tipsForNoUpGrade != null && _model.tipsForNoUpGrade.Length > 0)
        {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(_model.tipsForNoUpGrade, false);
            return;
        }
        // Type 0 upgrades the guild level and type 1 the welfare level; any other type sends
        // nothing.
        if (type == 0)
        {
            HKRequestManager.getInstance().GuildUpGrade();
        }
        else if (type == 1)
        {
            HKRequestManager.getInstance().GuildWelfareUpGrade();
        }
    }

    public void SetData()
    {
        for (int i = 0; i < guildHallItems.Length; i++)
        {
            // Indices other than 0 and 1 get a null model from GetItemModelByType.
            guildHallItems[i].SetData(GetItemModelByType(i));
        }
    }

    private GuildHallItemModel GetItemModelByType(int type)
    {
        GuildHallItemModel model = null;
        if (type == 0)
        {
            // Guild level: the required experience is colored C7E8EF when currExp reaches
            // next_level_exp and red otherwise, and the same comparison sets isCanUpGrade; e.g.
            // 800 of 1000 shows 1000 in red with the insufficient-experience tip.
            model = new GuildHallItemModel();
            model.grade = HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().grade;
            Table_GuildUpModel _currLevelModel = HKSingletonMonoBehaviour<HKGuildUpManager>.GetInstance().GetGuildUp(model.grade);
            model.currGradeStr = GetCurrGradeDesByGuildUpTable(_currLevelModel);
            model.upGradeExp = string.Format("[{0}]{1}[-]", HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().currExp >= _currLevelModel.next_level_exp ? "C7E8Ef" : "ff0000", _currLevelModel.next_level_exp);
            model.isCanUpGrade = HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().currExp >= _currLevelModel.next_level_exp;
            if (!model.isCanUpGrade)
            {
                model.tipsForNoUpGrade = "公会经验不足";
            }

            // With no table row for grade + 1 this is the top level: the entry can't upgrade and
            // the max-level tip replaces any experience tip.
            Table_GuildUpModel _nextLevelModel = HKSingletonMonoBehaviour<HKGuildUpManager>.GetInstance().GetGuildUp(model.grade + 1);
            if (_nextLevelModel != null)
            {
                model.nextGradeStr = GetNextGradeDesByGuildUpTable(_currLevelModel, _nextLevelModel);
            }
            else
            {
                model.nextGradeIsMaxGrade = true;
                model.isCanUpGrade = false;
                model.tipsForNoUpGrade = "已升至最高等级";
            }
        }
        else if (type == 1)
        {
            model = new GuildHallItemModel();
            // Welfare level: one description line per level from des_i18n, with upgrade permission
            // and its tip coming from VerifyGuildFuliUp and the required experience.
            model.grade = HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().guildWelfareGrade;
            Table_GuildFuliUpModel _currLevelModel = HKSingletonMonoBehaviour<HKGuildFuliUpManager>.GetInstance().GetGuildFuliUpById(model.grade);
            List<string> strList1 = new List<string>();
            strList1.Add("[7eadb8]" + _currLevelModel.des_i18n);
            model.currGradeStr = strList1;
            model.upGradeExp = string.Format("[{0}]{1}[-]", HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().currExp >= _currLevelModel.next_level_exp ? "C7E8Ef" : "ff0000", _currLevelModel.next_level_exp);

            string _str = string.Empty;
            model.isCanUpGrade = HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().VerifyGuildFuliUp(_currLevelModel.next_level_exp, out _str);
            model.tipsForNoUpGrade = _str;

            List<string> strList2 = new List<string>();
            Table_GuildFuliUpModel _nextLevelModel = HKSingletonMonoBehaviour<HKGuildFuliUpManager>.GetInstance().GetGuildFuliUpById(model.grade + 1);
            if (_nextLevelModel != null)
            {
                strList2.Add("[7eadb8]" + _nextLevelModel.des_i18n);
                model.nextGradeStr = strList2;
            }
            else
            {
                model.nextGradeIsMaxGrade = true;
                model.isCanUpGrade = false;
                model.tipsForNoUpGrade = "已升至最高等级";
            }
        }
        return model;
    }

    private List<string> GetCurrGradeDesByGuildUpTable(Table_GuildUpModel _guildUpModel)
    {
        List<string> currStrList = new List<string>();

        // Places 0 and 5 are skipped; every other place lists how many members may hold it, and
        // the member cap is added as the last line.
        foreach (var item in _guildUpModel.PlaceMaxNumDic)
        {
            if (item.Key == 0) continue;
            if (item.Key == 5) continue;
            currStrList.Add("[7eadb8]" + string.Format("{0}{2}[2EDBD5]{1}[-]{3}", HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().GetPlaceByType(item.Key), item.Value, "职位", "名"));
        }
        currStrList.Add("[7eadb8]" + string.Format("{1}[2EDBD5]{0}[-]{2}",_guildUpModel.max_member_number, "公会人数上限", "人"));
        return currStrList;
    }

    private List<string> GetNextGradeDesByGuildUpTable(Table_GuildUpModel _guildUpCurrModel,Table_GuildUpModel _guildUpNextModel)
    {
        List<string> nextStrList = new List<string>();

        int placeIncrease = 0;
        // Only places whose count grows are listed, e.g. 2 now and 3 next gives +1; the member cap
        // line likewise appears only when the cap rises.
        foreach (var item in _guildUpNextModel.PlaceMaxNumDic)
        {
            if (item.Key == 0) continue;
            if (item.Key == 5) continue;
            placeIncrease = GetChangeNum(_guildUpCurrModel, item.Key, item.Value);
            if (placeIncrease > 0)
            {
                nextStrList.Add("[7eadb8]" + string.Format("{0}{2}[2EDBD5] +{1}[-]", HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().GetPlaceByType(item.Key), placeIncrease, "职位"));
            }
        }

        int memberIncrease = _guildUpNextModel.max_member_number - _guildUpCurrModel.max_member_number;
        if (memberIncrease > 0)
        {
            nextStrList.Add("[7eadb8]" + string.Format("{1}[2EDBD5] +{0}[-]", memberIncrease, "公会人数上限"));
        }
        return nextStrList;
    }

    private int GetChangeNum(Table_GuildUpModel _guildUpCurrModel, int place, int nextNum)
    {
        // A place missing from the current level's table yields 0, so it is not listed as an
        // increase.
        if (_guildUpCurrModel.PlaceMaxNumDic.ContainsKey(place))
        {
            return nextNum - _guildUpCurrModel.PlaceMaxNumDic[place];
        }
        return 0;
    }
}
