/*
 * Editor-side marker holding a parent ID, an ID and a list of points.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 怪物编辑器
/// </summary>
public class HKMonsterSetting : MonoBehaviour {

    public int ParentID;
    public int ID;
    public List<Transform> Points = new List<Transform>();

}
