/*
 * Holds the title runtime structures. TitleData groups TitleUnits by their model's view_type and
 * resolves the current property and shown titles from stored ids. TitleUnit carries per-player
 * state such as ownership, end time and its UI widget. Every id lookup first asks
 * HKTitleDataManager for the model to find its view_type, then indexes GroupList. The title table
 * and the groups built by AddUnit must therefore cover the same ids.
 */
using System;
using System.Collections.Generic;

namespace HKTitleSystemDefine
{
    public class TitleData
    {
        /// <summary>
        /// Both ids use 0 for no title, which getUnit maps to null.
        /// </summary>
        public int CurrentPropertyID;
        public int CurrentShowTitleID;
        public Dictionary<string, TitleGroup> GroupList = new Dictionary<string, TitleGroup>();

        public TitleUnit CurrentPropertyTitleUnit
        {
            get
            {
                return this.getUnit(this.CurrentPropertyID);
            }
        }

        public TitleUnit CurrentShowTitleUnit
        {
            get
            {
                return this.getUnit(this.CurrentShowTitleID);
            }
        }

        public void AddUnit(TitleModel _model)
        {
            // A group is created on the first model with its view_type, and JustShowOne is set
            // from that model's title_type alone.
            if (!this.GroupList.ContainsKey(_model.view_type))
            {
                this.GroupList.Add(_model.view_type, new TitleGroup());
                this.GroupList[_model.view_type].name = _model.view_type;
                if (_model.title_type == 3 || _model.title_type == 4)
                    this.GroupList[_model.view_type].JustShowOne = true;
                HKDebug.Log("添加了称号组：" + _model.view_type, "g", "HKDEBUG");
            }
            TitleUnit unit = new TitleUnit();
            unit.id = _model.id;
            // Children.Add throws if the same id is added twice to a group.
            this.GroupList[_model.view_type].Children.Add(_model.id, unit);
        }

        public TitleUnit getUnit(int _id)
        {
            TitleModel titleModelById = HKSingletonMonoBehaviour<HKTitleDataManager>.GetInstance().GetTitleModelById(_id);
            // Unknown ids, including 0 and -1, give null. A known id whose group was never built
            // throws KeyNotFoundException on the indexers.
            if (titleModelById == null)
                return null;
            else
                return this.GroupList[titleModelById.view_type].Children[_id];
        }

        public TitleGroup getGroupById(int _id)
        {
            TitleModel titleModelById = HKSingletonMonoBehaviour<HKTitleDataManager>.GetInstance().GetTitleModelById(_id);
            if (titleModelById == null)
                return null;
            else
                return this.GroupList[titleModelById.view_type];
        }
    }

    public class TitleGroup
    {
        public string name;
        public bool isUIOpen;
        public HKUITitleGroup UIGroup;
        public bool JustShowOne;
        public Dictionary<int, TitleUnit> Children = new Dictionary<int, TitleUnit>();
    }

    public class TitleUnit
    {
        public int id;
        public HKUITitleUnit UiUnit;
        public int EndTime;
        public bool IsGet;
        public int CurrentProc = -1;
        public int MaxProc = 1;

        /// <summary>
        /// True for title_type 3 or 4, the same test AddUnit uses for JustShowOne.
        /// </summary>
        public bool isOnly
        {
            get
            {
                if (this.model.title_type != 4)
                    return this.model.title_type == 3;
                else
                    return true;
            }
        }

        public TitleModel model
        {
            get
            {
                return HKSingletonMonoBehaviour<HKTitleDataManager>.GetInstance().GetTitleModelById(this.id);
            }
        }

        public string SurPlusTime
        {
            get
            {
                if (this.EndTime > 0)
                {
                    // EndTime is read as minutes, so 1500 gives 1 day 1 hour; leftover minutes are
                    // not shown.
                    TimeSpan timeSpan = new TimeSpan(0, this.EndTime, 0);
                    return string.Format("[C7E8EF]剩余[2FDCD6]{0}[-]天[2FDCD6]{1}[-]小时", timeSpan.Days, timeSpan.Hours);
                }
                else
                {
                    if (this.model.valid_time > 0)
                    {
                        // valid_time is also read as minutes. 1440 shows 1 day, 1470 also shows 1
                        // day, 90 shows 1 hour and 30 shows 30 minutes.
                        TimeSpan timeSpan = new TimeSpan(0, 0, this.model.valid_time, 0);
                        if (timeSpan.Days > 0 && timeSpan.Hours > 0)
                            return string.Format("[C7E8EF]存在时限[2FDCD6]{0}[-]天[2FDCD6]{1}[-]小时", timeSpan.Days, timeSpan.Hours);
                        if (timeSpan.Days > 0)
                            return string.Format("[C7E8EF]存在时限[2FDCD6]{0}[-]天", timeSpan.Days);
                        if (timeSpan.Hours > 0)
                            return string.Format("[2FDCD6]{0}[-]小时", timeSpan.Hours);
                        if (timeSpan.Minutes > 0)
                            return string.Format("[2FDCD6]{0}[-]分钟", timeSpan.Minutes);
                        return "[AA1236]过期了";
                    }
                    // A valid_time of zero or less is shown as permanent.
                    return "[C7E8EF]永久";
                }
            }
        }
    }
}
