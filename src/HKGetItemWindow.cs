/*
 * Shows a grid of granted items in a showcase and lets the player step through several batches in
 * turn. SetItems builds one item widget per entry. If the window is not open, the batch is
 * appended to repeatDataList instead, and OnOpen shows the first queued batch. Each OnReturn then
 * shows the next queued batch, and once the queue is empty it closes the window. While open, the
 * window sits under the front UI root on the UIFront layer; closing moves it back to the normal
 * root and UI layer.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKGetItemWindow : HKUIWindowBase
{
    public HKMaterialItem TrueItemPre;
    public HKUIKeyValueUnit CustomItemPre;
    public HKShowcase showcase;
    /// <summary>
    /// Queue of batches waiting to be shown: new batches are added at the end, and index 0 is the
    /// next one shown and then removed.
    /// </summary>
    public List<List<HKItemDataL>> repeatDataList = new List<List<HKItemDataL>>();


    public void SetItems(List<HKItemDataL> _items)
    {
      

        HKFindTools.DestoryAllChildren(showcase.itemGrid.transform);
        if (!IsOpen)
        {
            // The batch is queued rather than shown; OnOpen or OnReturn passes it back into
            // SetItems once the window is open.
            repeatDataList.Add(_items);
         
            return;
        }
             
        GameObject go = null;
        HKMaterialItem item = null;
        List<GameObject> gos = new List<GameObject>();
        showcase.ClearData();
        for (int i = 0; i < _items.Count; i++)
        {
            go = NGUITools.AddChild(showcase.itemGrid.gameObject, TrueItemPre.gameObject);
            // Children are named by their index, e.g. "0", "1" and "2" for a three-item batch.
            go.name = i + "";
            item = go.GetComponent<HKMaterialItem>(); 
            item.SetData(_items[i]);
            gos.Add(go);
            // Clicking an item opens the item information window for that item's model id.
            item.OnItemClick = (HKMaterialItem x) =>
            {
                HKUIItemInfomationWindow window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<HKUIItemInfomationWindow>(HKUIDefine.WindowType.ItemInfomationWindow, false);
                window.Init(x.data.itemModelId);
            };
            showcase.AddItem(go.GetComponent<UIWidget>());
        }
        showcase.Begin();
    }
    public override void OnOpen()
    {
        ToHighLevel();
        // Only one queued batch is shown per open; the rest wait for OnReturn.
        if(repeatDataList.Count!=0)
        {
       
                SetItems(repeatDataList[0]);
                repeatDataList.RemoveAt(0);
            
        }
    
    }


    public override void OnClose()
    {
        ToNormalLevel();
        base.OnClose();
    }

    void ToNormalLevel()
    {
        // Nothing happens if the window is already under the normal root. If that root cannot be
        // found, the parent stays the same but every listed child still moves to the UI layer.
        if (transform.parent.name != "HKUI Root(2D)")
        {
            GameObject TheParent = GameObject.Find("HKUI Root(2D)");
            if (TheParent != null)
            {
                transform.parent = TheParent.transform;
            }
            List<Transform> AllChild = HKFindTools.GetAllChildren(transform);
            for (int i = 0; i < AllChild.Count; i++)
            {
                AllChild[i].gameObject.layer = LayerMask.NameToLayer("UI");
            }
        }
    }
    void ToHighLevel()
    {
        // Mirror of ToNormalLevel, using the front root and the UIFront layer.
        if (transform.parent.name != "HKUI Root_Front(2D)")
        {
            GameObject TheParent = GameObject.Find("HKUI Root_Front(2D)");
            if (TheParent != null)
            {
                transform.parent = TheParent.transform;
            }
            List<Transform> AllChild = HKFindTools.GetAllChildren(transform);
            for (int i = 0; i < AllChild.Count; i++)
            {
                AllChild[i].gameObject.layer = LayerMask.NameToLayer("UIFront");
            }
        }
    }

    public class CustomItem
    {
        public string Icon;
        public string Num;
        public string Quality = "PackageUI_Suitshow_Green";
    }

    /// <summary>
    /// Builds the grid from icon and count pairs using the key-value prefab, passing an empty key.
    /// Unlike the other overload, this one does not check IsOpen and never queues.
    /// </summary>
    public void SetItems(List<CustomItem> _items)
    {
        HKFindTools.DestoryAllChildren(showcase.itemGrid.transform);
        GameObject go = null;
        HKUIKeyValueUnit item = null;
        List<GameObject> gos = new List<GameObject>();
        showcase.ClearData();
        for (int i = 0; i < _items.Count; i++)
        {
            go = NGUITools.AddChild(showcase.itemGrid.gameObject, CustomItemPre.gameObject);
            go.name = i + "";
            item = go.GetComponent<HKUIKeyValueUnit>();
            item.SetData(string.Empty, _items[i].Num, _items[i].Icon);
            gos.Add(go);
            showcase.AddItem(go.GetComponent<UIWidget>());
        }
        showcase.Begin();
    }


    public void OnReturn()
    {
        // A return is ignored while the showcase's ClickLock is set.
        if (showcase.ClickLock)
        {
            return;
        }
        if (repeatDataList.Count > 0)
        {
            SetItems(repeatDataList[0]);
            repeatDataList.RemoveAt(0);
         
        }
        else
        {
            // With the queue empty, this window closes; if the YhlbWindow is also open, it is
            // closed too and the city main UI is opened.
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.GetItemWindow, true);

            if (HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.YhlbWindow))
            {
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.YhlbWindow, true);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenCityMainUI();

            }
        }
    }
}
