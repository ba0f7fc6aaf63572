/*
 * Loads the PlayerTreaSure prefab under this object in Awake and keeps its HKTreaSureItem
 * children. Each time the object is enabled, it places the table at the configured offset and
 * pivot and shows only the items whose type is listed in treasureDefineList.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 法宝父物体
/// </summary>
public class HKTreaSureManager : MonoBehaviour
{
    public bool showAddIcon = false;

    [HideInInspector]
    public HKPlayerTreaSure treaSure;
    private List<HKTreaSureItem> treaSureItemList;
    public List<HKTreaSureDefine.TreaSureType> treasureDefineList = new List<HKTreaSureDefine.TreaSureType>();

    public float offetY = -48;
    public float offsetX = -240;
    public UIWidget.Pivot _pivot = UIWidget.Pivot.Right;

    void Awake()
    {
        GameObject inst = HKResLoad.GetInstance().Load("PlayerTreaSure", true, AssetBundleType.Prefab, "HKUI/Prefab/PlayerTreaTrue/", true) as GameObject;
        inst.transform.parent = transform;
        inst.transform.localPosition = Vector3.zero;
        inst.transform.localScale = Vector3.one;

        treaSure = inst.GetComponent<HKPlayerTreaSure>();
        treaSure.Init();

        // The items are collected once here, and Refresh works on this list.
        treaSureItemList = NGUITools.FindInChildren<HKTreaSureItem>(inst);
    }

    void OnEnable()
    {
        Refresh();
    }

    public void Refresh()
    {
        // Nothing is done until the prefab has been loaded.
        if (treaSure == null)
        {
            return;
        }

        treaSure.m_table.transform.localPosition = new Vector3(this.offsetX, this.offetY, 0);
        treaSure.m_table.pivot = this._pivot;

        // An empty treasureDefineList hides every item.
        for (int i = 0; i < treaSureItemList.Count; i++)
        {
            treaSureItemList[i].gameObject.SetActive(
                this.treasureDefineList.Contains(treaSureItemList[i].type)
                );


        }

        // Asks the table to lay out the visible items again.
        treaSure.m_table.repositionNow = true;

    }

    // Update is called once per frame
    void Update()
    {
    }
}
