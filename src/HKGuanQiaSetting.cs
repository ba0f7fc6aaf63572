/*
 * A MonoBehaviour that stores itself as the static instance in Start and offers index-based
 * lookups into its level config. The Instance getter logs a message and returns null until Start
 * has run. Each lookup indexes the config lists directly, so an index outside a list throws.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;


/// <summary>
/// 关卡设置
/// </summary>
public class HKGuanQiaSetting : MonoBehaviour {

    private static HKGuanQiaSetting instance;
    public static HKGuanQiaSetting Instance
    {

        get
        {
            if (instance == null)
            {
                HKDebug.Log("请先鼠标选择一下关卡管理器初始化。", HKDebug.LogLevel.green);
                return null;
            }
            return instance;
        }
        set { instance = value; }
    }


    public HKGuanQiaConfig config;
    public List<HKMonsterQunSetting> Quns = new List<HKMonsterQunSetting>();
    public List<HKTrapSetting> Traps = new List<HKTrapSetting>();
    public List<HKSceneitemSetting> sceneitemSettings = new List<HKSceneitemSetting>();


    void Start()
    {
        Instance = this;
    }


    /// <summary>
    /// 根据id，及怪物群id获取自配置
    /// </summary>
    /// <param name="qun"></param>
    /// <param name="id"></param>
    /// <returns></returns>
    public static MonsterConfig GetMonsterConfig(int qun,int id)
    {
        // qun is a position in MonsterQuns, and id is a position in that group's MonsterConfigs.
        return Instance.config.MonsterQuns[qun].MonsterConfigs[id];
    }

    /// <summary>
    /// 获取机关配置
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static TrapConfig GetTrapConfig(int id)
    {
        // Reads the static field directly, so nothing is logged when no instance has started.
        return instance.config.Traps[id];
    }

    /// <summary>
    /// 获取物件配置
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static SceneItemConfig GetSceneItemConfig(int id)
    {
        return instance.config.SceneItems[id];
    }

    /// <summary>
    /// 根据id获取怪物群配置
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static MonsterQunConfig GetQunConfig(int id)
    {
        return Instance.config.MonsterQuns[id];
    }

}
