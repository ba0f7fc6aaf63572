/*
 * Spawns scene traps at runtime from the scene trap table. AddDynamicTrap lazily loads the table's
 * dynamic list through CheckTable, finds the config for an id and loads its prefab from Resources.
 * It then parents the instance under a named root object, initializes it, registers it under an id
 * from HKToolsUtil.GetGUID and starts it. ClearAllTrap removes the root along with every trap
 * under it and empties the registry.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class HKDynamicTrapManager : HKSingletonMonoBehaviour<HKDynamicTrapManager>
{
    private HKSceneTrapList TrapTable;
    private bool isDebug = true;
    private Dictionary<string, HKSceneTrapBase> traps = new Dictionary<string, HKSceneTrapBase>();
    public void ClearAllTrap()
    {
        // GameObject.Find sees only active objects, and Destroy takes effect at the end of the
        // frame. Deactivating first means a later Find in the same frame misses this root, so
        // AddDynamicTrap builds a new one.
        GameObject go= GameObject.Find("动态机关组");
        if (go!=null)
        {
            go.SetActive(false);
            GameObject.Destroy(go);
        }
        traps.Clear();
    }
    /// <summary>
    /// 实例化动态机关
    /// </summary>
    /// <param name="_id"></param>
    /// <param name="_pos"></param>
    /// <param name="_rotation"></param>
    public HKSceneTrapBase AddDynamicTrap(int _id, Vector3 _pos,Vector3 _rotation)
    {
        Log("准备添加动态机关：" + _id);
        if (!CheckTable())
        {
            return null;
        }
        HKSceneTrapConfig _config = null;
        foreach (var item in TrapTable.TrapConfigs)
        {
            // Configs match on the first GroupGear entry offset by 1000: id 5 selects the config
            // whose GroupGear[0] is 1005.
            if (item.GroupGear[0] == _id+1000)
            {
                _config = item;
                break;
            }
        }

        if (_config== null)
        {
            Error("无法得到id：" + _id +"的动态机关，是否没有配置。");
            return null;
        }
       
        HKGearConfig  Prefab = Resources.Load<HKGearConfig>("HKAsset/HKDynamicSceneTrap/" + _config.GroupName);
        if (Prefab== null)
        {
            Error("无法找到机关：" + "HKAsset/HKDynamicSceneTrap/" + _config.GroupName);
            return null;
        }
        GameObject rootGO = GameObject.Find("动态机关组");
        if (rootGO==null)
        {
            rootGO = new GameObject("动态机关组"); 
        }
        GameObject go = NGUITools.AddChild(rootGO, Prefab.gameObject);
        HKSceneTrapBase _script = HKSceneTrapContainer.InitSceneTrap(_config, go);
        // localID is the key in traps, and Dictionary.Add throws if a key repeats.
        _script.localID= HKToolsUtil.GetGUID(); 
        traps.Add(_script.localID,_script);
        Trigger_E_PlaySceneItem.InitTrap(_script, _config.DynamicParams);
        // Position and rotation are applied after initialization and before Play. Position is
        // world-space, while rotation is set as local Euler angles.
        _script.transform.position = _pos;
        _script.transform.localEulerAngles = _rotation;
        _script.Play(); 
        return _script;
    }
    void TrapInit(HKSceneTrapBase _trap, List<string> _params)
    {
        // Needs at least six entries: index 1 is a TargetType name, 3 is the damage ratio, 4 the
        // back flag and 5 the down flag. Indexes 0 and 2 are not read here.
        _trap.mTargetType = (SceneTrapDefine.TargetType)Enum.Parse(typeof(SceneTrapDefine.TargetType), _params[1]);
        _trap.Init(HKSceneTrapManage.PlayAudio, HKSceneTrapManage.PlayEffect, HKSceneTrapManage.PlayAudioByVector3);
        float radio = float.Parse(_params[3]);
        bool isDown = bool.Parse(_params[5]);
        bool isBack = bool.Parse(_params[4]);
        _trap.mAction = delegate(GameObject o, Action action)
        {
            HKSceneTrapManage.Dam(_trap,o, radio, action,isDown,isBack);
        };
        _trap.Play();
    }
      private bool CheckTable()
    {
        // The table is cached after the first successful lookup. A failure leaves TrapTable null,
        // so the next call tries loading again.
        if (TrapTable == null)
        {
            HKSceneTrapTable Table = Resources.Load<HKSceneTrapTable>("HKAsset/SceneTrap/HKSceneTrapTable");
            if (Table == null)
            {
                Error("找不到表:"+ "HKAsset/SceneTrap/HKSceneTrapTable");
                return false;
            }
            foreach (var item in Table.TapLists)
            {
                if (item.SceneName== "动态机关")
                {
                    TrapTable = item;
                    break;
                }
            }
            if (TrapTable == null)
            {
                Error("动态机关没有被配置，请先配置动态机关");
                return false;
            }
        }
        return true;
    }
    private void Log(string _info)
    {
        if (isDebug)
        {
            HKDebug.Log(_info, "g", "动态机关配置器");
        }
    }    
    private void Error(string _errorInfo)
    {
        HKDebug.Error(_errorInfo, "动态机关配置器");
    }
}
