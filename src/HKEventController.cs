/*
 * Wraps the EventExtension calls for adding, removing and dispatching listeners, and keeps its own
 * record of which owners listen to which key. The record is keyed by event key and stores owner
 * hash codes, so a second registration of the same owner on the same key is refused before it
 * reaches EventExtension. Global events are sent and listened to under the key with GLOBLE_TAG in
 * front, so both sides must go through this class for the keys to match. Every listener unwraps
 * only the first dispatched parameter and hands it to a typed Action<T>.
 */
using System;
using System.Collections.Generic;
using jaldatec.events;
using UnityEngine;

/// <summary>
/// 事件控制器（对于HKEventDispatcher进行封装 便于统一管理移除事件监听）
/// </summary>
public class HKEventController : HKSingletonMonoBehaviour<HKEventController>
{
    // 保存监听者和其对应的事件
    private readonly Dictionary<string, List<int>> eventOwnerDic = new Dictionary<string, List<int>>();
    /// <summary>
    /// Put in front of every global key, e.g. "SceneLoadEnd" becomes "GLOBLESceneLoadEnd". Because
    /// of this prefix, global and dispatcher keys share eventOwnerDic without colliding.
    /// </summary>
    private static string GLOBLE_TAG = "GLOBLE";


    /// <summary>
    /// 发送全局消息
    /// </summary>
    /// <param name="_evcentKey"></param>
    /// <param name="_params"></param>
    public void SendGlobleEvent(string _evcentKey, object _params)
    {
        // Same prefix as AddGlobleEventListener, so a listener added with the bare key receives
        // this event.
        _evcentKey = GLOBLE_TAG + _evcentKey;
        // A non-null payload becomes the single element of the parameter array, and listeners read
        // only element 0. To pass several values, wrap them in one object.
        if (_params == null)
        {
            EventExtension.DispatchGlobalEvent(this, _evcentKey);
        }
        else
        {
            EventExtension.DispatchGlobalEvent(this, _evcentKey, new object[] { _params });
        }
    }

    /// <summary>
    /// 添加全局事件监听
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="_owner"></param>
    /// <param name="_eventKey"></param>
    /// <param name="_action"></param>
    public void AddGlobleEventListener<T>(object _owner, string _eventKey, Action<T> _action)
    {
        // A null owner or empty key is ignored without any log.
        if (_owner == null || string.IsNullOrEmpty(_eventKey))
        {
            return;
        }

        _eventKey = GLOBLE_TAG + _eventKey;
        // The listener is attached only when this owner's hash code is newly recorded for the key.
        // A repeat registration logs an error and adds nothing.
        if (AddEventOwnerDic(_eventKey, _owner))
        {
            EventExtension.AddGlobalEventListener(_owner, _eventKey, new Action<IEventObject>((IEventObject args) =>
            {
                object param = null;
                // Same unwrapping as ExecuteListenerCallBack. Null Params calls the action with
                // default(T). An empty array, a null first element, or a value not of type T calls
                // nothing; e.g. an int payload sent to an Action<string> listener is dropped.
                if (args.Params != null)
                {
                    if (args.Params.Length > 0)
                    {
                        param = args.Params[0];
                    }

                    if (param != null)
                    {
                        if (param is T && _action != null)
                        {
                            _action((T) param);
                        }
                    }
                }
                else
                {
                    if (_action != null)
                    {
                        _action(default(T));
                    }
                }
            }), 1);
        }
    }

    /// <summary>
    /// 移除全局时间监听
    /// </summary>
    /// <param name="_owner"></param>
    /// <param name="_eventKey"></param>
    public void RemoveGlobleEventListener(object _owner, string _eventKey)
    {
        if (_owner == null || string.IsNullOrEmpty(_eventKey))
        {
            return;
        }

        _eventKey = GLOBLE_TAG + _eventKey;
        // The owner record is cleared after the listener is removed, so the same owner can later
        // register this key again.
        EventExtension.RemoveGlobalEventListener(_owner, _eventKey, null);
        RemoveEventOwnerDic(_eventKey, _owner);
    }


    /// <summary>
    /// 添加监听函数
    /// </summary>
    /// <param name="_evcentKey"></param>
    /// <param name="_action"></param>
    public void AddEventListener<T>(object _owner, IEventDispatcherInterface _dispatcher, string _eventKey, Action<T> _action)
    {
        if (_owner == null || _dispatcher == null || string.IsNullOrEmpty(_eventKey))
        {
            return;
        }

        // The record ignores the dispatcher. An owner already listening to this key on one
        // dispatcher is refused on any other dispatcher.
        if (AddEventOwnerDic(_eventKey, _owner))
        {
            EventExtension.AddEventListener(_owner, _eventKey, _dispatcher, new Action<IEventObject>((IEventObject args) =>
            {
                ExecuteListenerCallBack<T>(args, _action);
            }), 1);
        }
    }

    /// <summary>
    /// 移除监听
    /// </summary>
    /// <param name="_dispatcher"></param>
    /// <param name="_evcentKey"></param>
    public void RemoveEventListener(object _owner, IEventDispatcherInterface _dispatcher, string _eventKey)
    {
        if (_owner == null || _dispatcher == null || string.IsNullOrEmpty(_eventKey))
        {
            return;
        }

        EventExtension.RemoveEventListener(_owner, _eventKey, _dispatcher, null);
        RemoveEventOwnerDic(_eventKey,_owner);
    }

    /// <summary>
    /// 发送消息
    /// </summary>
    /// <param name="_evcentKey"></param>
    /// <param name="_params"></param>
    public void SendEvent(IEventDispatcherInterface _dispatcher, string _eventKey, object _params)
    {
        // The event key is not checked here, only the dispatcher.
        if (_dispatcher == null)
        {
            HKDebug.Error("消息发送器为空", "HKDEBUG");
            return;
        }

        if (_params == null)
        {
            EventExtension.DispatchEvent(_dispatcher, _eventKey);
        }
        else
        {
            EventExtension.DispatchEvent(_dispatcher, _eventKey, new object[] { _params });
        }
    }

    /// <summary>
    /// Null Params means default(T) is passed. Otherwise the action runs only when element 0 is
    /// non-null and of type T.
    /// </summary>
    private void ExecuteListenerCallBack<T>(IEventObject _args, Action<T> _action)
    {
        object param = null;

        if (_args.Params != null)
        {
            if (_args.Params.Length > 0)
            {
                param = _args.Params[0];
            }

            if (param != null)
            {
                if (param is T && _action != null)
                {
                    _action((T) param);
                }
            }
        }
        else
        {
            if (_action != null)
            {
                _action(default(T));
            }
        }
    }

    /// <summary>
    /// Removes only the hash code. The key's list stays in the dictionary even when it becomes
    /// empty.
    /// </summary>
    private void RemoveEventOwnerDic(string _eventKey, object _owner)
    {
        if (_owner == null || string.IsNullOrEmpty(_eventKey))
        {
            return;
        }

        // Owners are matched by GetHashCode, so two distinct objects with equal hash codes count
        // as one owner in this record.
        int ownerHashCode = _owner.GetHashCode();

        List<int> ownerHashCodes = null;
        if (eventOwnerDic.TryGetValue(_eventKey, out ownerHashCodes))
        {
            if (ownerHashCodes.Contains(ownerHashCode))
            {
                ownerHashCodes.Remove(ownerHashCode);
            }
            else
            {
                HKDebug.Log("没有此对象的监听记录，无法移除" + _owner + "  event key = " + _eventKey, "g", "HKDEBUG");
            }
        }
        else
        {
            HKDebug.Log("没有注册事件，无法移除", "g", "HKDEBUG");
        }
    }

    /// <summary>
    /// Returns true only when the owner was newly added for this key. A missing list for the key is
    /// created first.
    /// </summary>
    private bool AddEventOwnerDic(string _eventKey, object _owner)
    {
        if (_owner == null || string.IsNullOrEmpty(_eventKey))
        {
            return false;
        }

        int ownerHashCode = _owner.GetHashCode();

        List<int> ownerHashCodes = null;
        if (!eventOwnerDic.TryGetValue(_eventKey, out ownerHashCodes))
        {
            ownerHashCodes = new List<int>();
            eventOwnerDic.Add(_eventKey, ownerHashCodes);
        }

        if (ownerHashCodes != null)
        {
            if (!ownerHashCodes.Contains(ownerHashCode))
            {
                ownerHashCodes.Add(ownerHashCode);
                return true;
            }
            else
            {
                HKDebug.Error("重复注册事件 = " + _owner + "    event key = " + _eventKey, "HKDEBUG");
                return false;
            }
        }

        return false;
    }
}
