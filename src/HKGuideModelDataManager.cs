/*
 * Loads the newbie guide table into a two-level lookup: guide id, then step index. Each row's raw
 * fields are first turned into booleans, vectors and split highlight names. LoadAllData tries
 * HKResLoad's config and falls back to the copy under Resources. It runs SetSomeValue and then
 * AnalysisHigtLight on every row before storing it in m_guideModelDic. The getters read that
 * dictionary, so they return data only after LoadAllData has run. The clear methods call ClearData
 * on the stored step models for one guide or for all guides.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using RadicalFramework;

public class HKGuideModelDataManager : HKSingletonMonoBehaviour<HKGuideModelDataManager>
{
    // 常规引导数据 <（id,(step,数据))>
    public Dictionary<int, Dictionary<int, HKGuideBaseModel>> m_guideModelDic = new DefaultDictionary<int, Dictionary<int, HKGuideBaseModel>>();

    public HKGuideModelDataManager()
    {
    }

    public void LoadAllData(Action _onLoad)
    {
        // 引导数据
        HKTableGuideBaseModelData model = (HKTableGuideBaseModelData)HKResLoad.GetInstance().LoadConfig("guide_newbie");
        if (model == null)
        {
            model = Resources.Load<HKTableGuideBaseModelData>("DataBaseTables/guide_newbie");
        }

        //补充一些数据

        int seq = 0;
        int id = 0;

        Dictionary<int, HKGuideBaseModel> tempDic = null;
        HKGuideBaseModel temoBaseModel = null;

        foreach (HKGuideBaseModel m in model.Datas)
        {
            // AnalysisHigtLight must run only once per row because it overwrites highlight_name. A
            // second pass over "Panel|Button" would see "Button" alone and set the parent back to
            // null.
            SetSomeValue(m);
            AnalysisHigtLight(m);

            seq = m.subseq_index;
            id = m.id;

            // id 至少是相同的
            if (m_guideModelDic.TryGetValue(id, out tempDic))
            {
                // For a repeated id and step pair, the first row is kept and later rows are
                // dropped without a log.
                if (tempDic.TryGetValue(seq, out temoBaseModel))
                {
                }
                else
                {
                    tempDic.Add(seq, m);
                }
            }
            else
            {
                // A new id gets its own step dictionary, with this row as its first entry.
                Dictionary<int, HKGuideBaseModel> dic = new Dictionary<int, HKGuideBaseModel> { { seq, m } };
                m_guideModelDic.Add(id, dic);
            }

            if (m.id == 41 && m.subseq_index == 4)
            {
                HKDebug.Log("佣兵技能升级所需的引导数据" + m.highlight_name + "????????????????????");
            }
        }

        //加载完问题回调
        if (_onLoad != null)
        {
            // Runs synchronously after every row has been stored.
            _onLoad();
        }
    }

    /// <summary>
    /// 获取一些单个数据
    /// 新手布尔
    /// v3
    /// </summary>
    private void SetSomeValue(HKGuideBaseModel _baseModel)
    {
        // Integer flags map 1 to true and any other value to false. openwindow_auto is text, so
        // only the exact string "1" counts.
        _baseModel.showmask_bool = _baseModel.showmask == 1 ? true : false;
        _baseModel.openwindow_auto_bool = _baseModel.openwindow_auto == "1" ? true : false;
        _baseModel.showjoy_bool = _baseModel.showjoy == 1 ? true : false;
        _baseModel.mask_guidestart_bool = _baseModel.mask_guidestart == 1 ? true : false;
        _baseModel.showJoy_finish_bool = _baseModel.showJoy_finish == 1 ? true : false;
        _baseModel.pause_bool = _baseModel.pause == 1 ? true : false;
        _baseModel.commit_bool = _baseModel.commit == 1 ? true : false;

        // Offsets are "x,y,z" parsed with the invariant culture, so "0.5,1,0" gives (0.5, 1, 0)
        // whatever the device locale. Because commas separate the components, decimals must use
        // '.'. Any other part count only logs and leaves highlight_offeset_v3 as it was.
        if (!string.IsNullOrEmpty(_baseModel.highlight_offeset))
        {
            string[] t_params = _baseModel.highlight_offeset.Split(',');
            if (t_params.Length == 3)
            {
                _baseModel.highlight_offeset_v3 = new Vector3(float.Parse(t_params[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(t_params[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(t_params[2], System.Globalization.CultureInfo.InvariantCulture));
            }
            else
            {
                HKDebug.LogMagenta("新手引导配置错误 id " + _baseModel.id + " index =" + _baseModel.subseq_index);
            }
        }
        if (!string.IsNullOrEmpty(_baseModel.offset))
        {
            string[] t_params = _baseModel.offset.Split(',');
            if (t_params.Length == 3)
            {
                _baseModel.offset_v3 = new Vector3(float.Parse(t_params[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(t_params[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(t_params[2], System.Globalization.CultureInfo.InvariantCulture));
            }
            else
            {
                HKDebug.LogMagenta("新手引导配置错误 id " + _baseModel.id + " index =" + _baseModel.subseq_index);
            }
        }
        // These two flags are only ever set to true here, never back to false.
        if (string.IsNullOrEmpty(_baseModel.talksomehting_start))
        {
            _baseModel.m_canShowHighLight = true;  // 如果没有开始提示 就显示高亮框
        }
        if (!(string.IsNullOrEmpty(_baseModel.talksomehting_end)))
        {
            _baseModel.m_finishShowDialog = true; // 如果有结束提示
        }
    }

    /// <summary>
    /// 解析高亮文字
    /// </summary>
    public void AnalysisHigtLight(HKGuideBaseModel _baseModel)
    {
        // Splits "parent|child": "Panel|Button" sets parent Panel and name Button. A single part
        // keeps the name with no parent. Three or more parts leave both fields unchanged.
        string firstData = _baseModel.highlight_name;

        if (firstData == null)
        {
            _baseModel.highlight_parentName = null;
            _baseModel.highlight_name = null;
            return;
        }

        string[] datas = firstData.Split('|');

        if (datas.Length == 1)
        {
            _baseModel.highlight_name = datas[0];
            _baseModel.highlight_parentName = null;
        }
        else if (datas.Length == 2)
        {
            _baseModel.highlight_parentName = datas[0];
            _baseModel.highlight_name = datas[1];
        }

    }

    public int GetSeqCountById(int _id)
    {
        // Returns the number of steps stored for a guide, or 0 for an unknown id.
        if (m_guideModelDic.ContainsKey(_id))
        {
            HKDebug.Log("找到引导数据id = " + _id);
            return m_guideModelDic[_id].Count;
        }
        else
        {
            return 0;
        }
    }

    public HKGuideBaseModel GetBaseModelById(int _id, int _subSeq)
    {
        // Logs and returns null when the id is unknown or _subSeq is larger than that guide's step
        // count. Otherwise it indexes by the subseq_index key.
        if (m_guideModelDic.ContainsKey(_id) && m_guideModelDic[_id].Count >= _subSeq)
        {
            return (m_guideModelDic[_id])[_subSeq];
        }
        else
        {
            HKDebug.LogOrange("获取引导数据失败 " + _id + " " + _subSeq);
        }

        return null;
    }

    /// <summary>
    /// 清除一个引导的数据  是否得到了特殊数据
    /// </summary>
    /// <param name="_guideId"></param>
    public void ClearDataWithGuideId(int _guideId)
    {
        Dictionary<int, HKGuideBaseModel> dic = null;

        // An unknown guide id does nothing.
        if (m_guideModelDic.TryGetValue(_guideId, out dic))
        {
            foreach (HKGuideBaseModel model in dic.Values)
            {
                model.ClearData();
            }
        }

    }

    //清理掉所有的特殊数据
    public void ClearData()
    {
        // Does what ClearDataWithGuideId does, for every guide.
        foreach (Dictionary<int, HKGuideBaseModel> dic in m_guideModelDic.Values)
        {
            foreach (HKGuideBaseModel model in dic.Values)
            {
                model.ClearData();
            }
        }
    }
}
