/*
 * Window holding an equipment view and a list of stone item views. Awake registers StoneItemClick
 * as the click handler of each stone view.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKStoneInlayWindow : HKUIWindowBase
{
    public UIButton closeBtn;
    public HKItemViewL equipItem;
    public List<HKItemViewL> stoneItemList;
    List<HKItemViewL> stoneItemCacheList;
    public HKStoneInlayWindow()
    {
    }
    void Awake()
    {
        for (int i = 0; i < this.stoneItemList.Count; i++)
        {
            UIEventListener.Get(stoneItemList[i].gameObject).onClick += StoneItemClick;
        }
    }
    void StoneItemClick(GameObject go)
    {

    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
