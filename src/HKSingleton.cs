/// <summary>
/// 单件模板类
/// PART UnityPro
/// </summary>
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Resolves one instance of T on first use. An instance already in the scene is taken if there is
/// one. Otherwise a new GameObject is created, registered in HKApplicationEvent.AllDataManager,
/// parented under applicationEvent when that exists, and marked to survive scene loads.
/// </summary>
public class HKSingleton<T> where T : MonoBehaviour
{
    private static T _instance;

    public static T GetInstance()
    {
        // Unity's == also treats a destroyed instance as null, so the next call looks it up or
        // creates it again.
        if (null == _instance)
        {
            _instance = UnityEngine.Object.FindObjectOfType(typeof(T)) as T;  //先去找场景中是否已经存在该类型单件
            if (null != _instance)  //如果已存在，则直接返回
            {
                // An instance found in the scene is returned as it is, without registration,
                // parenting or DontDestroyOnLoad.
                return _instance;
            }
            //如果不存在，则给该单件创建一个gameObject
            GameObject gameObject = new GameObject();
            gameObject.name = "SINGLETION:" + typeof(T);
            _instance = gameObject.AddComponent(typeof(T)) as T;
            //挂进部分Manager集合
            HKApplicationEvent.AllDataManager.Add(gameObject);
            if (null != HKApplicationEvent.applicationEvent)
            {
                gameObject.transform.parent = HKApplicationEvent.applicationEvent.transform;
            }
            //设置为永久存在，任何情况下不可以被卸掉
            UnityEngine.Object.DontDestroyOnLoad(gameObject);
        }
        return _instance;
    }

    //这个集合中每一项都是一个管理类
    public static List<GameObject> AllDataManager = new List<GameObject>();
}
