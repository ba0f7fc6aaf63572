using UnityEngine;
using System.Collections.Generic;

//关卡项目配置文件，用于无术士模式和战斗记录加载
public class HKGuanQiaConfig : ScriptableObject
{
    //关卡id
    public int ID;

    //名字
    public string Name;

    /// <summary>
    /// 战斗传参
    /// </summary>
    public List<string> BackParams = new List<string>();

    //所有怪物属性配置
    public List<MonsterQunConfig> MonsterQuns = new List<MonsterQunConfig>();

    //陷阱相关配置
    public List<TrapConfig> Traps = new List<TrapConfig>();

    //场景物件配置
    public List<SceneItemConfig> SceneItems = new List<SceneItemConfig>();

    //难度配置
    public Difficulty Difficulty = new Difficulty();

    //通关数值配置
    public List<GuanQiaValue> GuanQiaValues = new List<GuanQiaValue>();

}
