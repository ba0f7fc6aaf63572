/*
 * Base for windows: subclasses override the empty virtual hooks. A duplicate-free queue of window
 * types in _Reopen is opened in insertion order by ReOpen and then cleared.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKUIWindowBase : MonoBehaviour{
    private bool isOpen;   
    public bool IsOpen                              //是否打开中
    {
        get { return isOpen; }
        set { isOpen = value; }
    }

    List<HKUIDefine.WindowType> _Reopen = new List<HKUIDefine.WindowType>();
    public bool hasReOpen
    {
        get
        {
            return _Reopen.Count == 0 ? false : true;
        }
    }                        //关闭时是否有窗口需要开启

    public void ReOpen()
    {
        foreach (var item in _Reopen)
        {
            HKUIManager.GetInstance().OpenWindow(item);
        }
        // Clearing after the loop means a second ReOpen, or hasReOpen, sees an empty queue until
        // AddReOpen runs again.
        _Reopen.Clear();
    }

    public void AddReOpen(HKUIDefine.WindowType _type)
    {
        // Adding a type that is already queued does nothing, so each type opens at most once per
        // ReOpen.
        if (!_Reopen.Contains(_type))
            _Reopen.Add(_type);
    }

    public void RemoveReOpen(HKUIDefine.WindowType _type)
    {
        if(_Reopen.Contains(_type))
            _Reopen.Remove(_type);
    }

    public void ClearReOpen()
    {
        _Reopen.Clear();
    }

    public virtual void Init(){}                        //初始化窗口
    public virtual void OnOpen(){}                      //窗口打开
    public virtual void OnClose(){}                     //窗口关闭
    public virtual void OnUpdateInfo() { }              //更新窗口数据
    public virtual void OnHide() { }                    //窗口被隐藏时调用
    public virtual void OnShow() { }                    //窗口显示是调用

    public virtual void OfflineEvent() { }                    //掉线时调用    
}
