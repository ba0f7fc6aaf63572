/*
 * Connects an NGUI widget to an HKUIBaseL logic object. Each Unity callback looks up the logic for
 * 逻辑事件 through HKUIManager.GetUIEvent and forwards enable, disable and per-frame update to it.
 * NGUI input messages are forwarded as UIEvent only when they match the configured 操作事件, after the
 * widget's UIButton is stored in the manager's currentClick.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.CymeRix.HKModel.HKUI.L;
public class HKUIInterface : MonoBehaviour
{
    public UILogicType 逻辑事件;

    public UIButtonType 操作事件;

    public string[] strParams;

    public GameObject[] gameObjectsParams;

    public List<EventDelegate> ExecteOK = new List<EventDelegate>();
    public List<EventDelegate> ExecteFalse = new List<EventDelegate>();

    [HideInInspector]
    public bool isPress = false;

    public string AudioName;


    void Awake()
    {
        // The lookup runs once in Awake, before OnEnable, Update or any input reaches this
        // component.
        HKUIManager.GetUIEvent(逻辑事件, this);
    }

    void OnEnable()
    {
        // UIAnchor and UIStretch are re-enabled on every enable so they run again each time the
        // widget is shown.
        UIAnchor _anchor = this.GetComponent<UIAnchor>();
        if(_anchor != null)
        {
            _anchor.enabled = true;
        }
        UIStretch _stretch = this.GetComponent<UIStretch>();
        if (_stretch != null)
        {
            _stretch.enabled = true;
        }
        HKUIManager.GetUIEvent(逻辑事件, this).OnEnable();
    }

    void OnDisable()
    {
        HKUIManager.GetUIEvent(逻辑事件, this).OnDisable();
    }

    void Update()
    {
        HKUIManager.GetUIEvent(逻辑事件, this).Update(); ;
    }

    void OnClick()
    {
        if (操作事件 == UIButtonType.单击)
        {
            // currentClick is first set from UIButton.current, then OnEvent overwrites it with
            // this object's own UIButton.
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().currentClick = UIButton.current;
            OnEvent();
        }
    }

    void OnPress(bool _isPress)
    {
        if (操作事件 == UIButtonType.按压)
        {
            // isPress stores the latest state, and the event fires on both press and release.
            isPress = _isPress;
            OnEvent();
        }
    }

    void OnDoubleClick()
    {
        if (操作事件 == UIButtonType.双击)
        {
            OnEvent();
        }
    }

    void OnDrag()
    {
        if (操作事件 == UIButtonType.拖拽)
        {
            OnEvent();
        }
    }

    private void OnEvent()
    {
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().currentClick = this.GetComponent<UIButton>();
        HKUIManager.GetUIEvent(逻辑事件, this).UIEvent(操作事件);
    }
}
