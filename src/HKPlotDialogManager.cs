/*
 * A singleton that loads the plot dialog table into an id-keyed dictionary and starts dialog
 * playback. LoadPlotDialogAllModel tries the config loader first and then a Resources asset; a
 * later row with a repeated id replaces the earlier one. Both PlayPlot overloads open the plot
 * dialog window and pass playback to its component at the Hight layer. One takes trap and auto
 * options, the other a completion callback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 剧情对话表的管理器
/// </summary>
public class HKPlotDialogManager : HKSingletonMonoBehaviour<HKPlotDialogManager>
{


    /// <summary>
    /// 剧情对话表
    /// </summary>
    private readonly Dictionary<int, HKPlotDialogData> plotDialogDictionary = new Dictionary<int, HKPlotDialogData>();

    /// <summary>
    /// 加载所有的剧情对话表,应采用同步加载方式
    /// </summary>
    /// <param name="_action">加载完成触发函数允许为空</param>
    public void LoadPlotDialogAllModel(Action _action)
    {
        // Cleared first, so a failed load leaves the table empty and the callback is not called.
        plotDialogDictionary.Clear();
        HKPlotDialogTable HKPlotDialogTableData = (HKPlotDialogTable)HKResLoad.GetInstance().LoadConfig("plot_dialogdata");



        if (HKPlotDialogTableData == null)
        {
            HKPlotDialogTableData = Resources.Load<HKPlotDialogTable>("DataBaseTables/plot_dialogdata");
        }


        if (HKPlotDialogTableData == null)
        {

            HKDebug.Error("没有找到剧情对话框数据表",HKDebug.LogLevel.HKDEBUG);
            return;
        }
        foreach (HKPlotDialogData data in HKPlotDialogTableData.Datas)
        {
            // The last row wins. For example, of two rows with id 5, the second is kept.
            if (plotDialogDictionary.ContainsKey(data.id))
            {
                plotDialogDictionary.Remove(data.id);
            }
            plotDialogDictionary.Add(data.id, data);
        }
        if (_action != null)
        {
            _action();
        }
    }

    /// <summary>
    /// 根据ID获取对话条目
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public HKPlotDialogData getLineByID(int id)
    {
        // A missing id logs an error and returns null, so callers must handle null.
        if (plotDialogDictionary.ContainsKey(id))
        {
            return plotDialogDictionary[id];
        }
        else
        {
            HKDebug.Error("找不到数据对话表数据条目，id:" + id, HKDebug.LogLevel.HKDEBUG);
            return null;
        }

    }


    /// <summary>
    /// The -1 defaults are passed unchanged to the window; this overload has no completion
    /// callback.
    /// </summary>
    public void PlayPlot(int _startID,int _endID,int _endTrapId = -1, float _isAuto = -1, bool _isDream = false,int _skipTrap = -1)
    {
        GameObject plotGO = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.PlotDialogWindow);
        // A null result means the window could not be opened, and nothing plays.
        if (plotGO == null)
        {
            HKDebug.Error("在对话框窗口被禁止时，播放了剧情对话。严重错误",HKDebug.LogLevel.HKDEBUG);
            return;
        }
        HKPlotDialogWindow plotWin = plotGO.GetComponent<HKPlotDialogWindow>();
        plotWin.PlayPlot(_startID, _endID, _endTrapId, HKPlotDialogWindow.PlayLayer.Hight, _isAuto, _isDream, _skipTrap);
    }
    /// <summary>
    /// 播放剧情
    /// </summary>
    /// <param name="_startID">对话起始ID</param>
    /// <param name="_endID">对话结束ID</param>
    /// <param name="_action">剧情播完了后的回调</param>
    public void PlayPlot(int _startID, int _endID,Action _action)
    {
        GameObject plotGO = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.PlotDialogWindow);
        if (plotGO == null)
        {
            HKDebug.Error("在对话框窗口被禁止时，播放了剧情对话。严重错误",HKDebug.LogLevel.HKDEBUG);
            return;
        }
        HKPlotDialogWindow plotWin = plotGO.GetComponent<HKPlotDialogWindow>();
        plotWin.PlayPlot(_startID, _endID, _action, HKPlotDialogWindow.PlayLayer.Hight);
    }
}
