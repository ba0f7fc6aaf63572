/*
 * Keeps a sprite's named values as HKBaseProperty entries in two dictionaries: a runtime map
 * holding current values and a template map holding each key's value from before its first change.
 * BindProperty and BindAllField must add a key first, because SetProperty only updates keys that
 * are already bound. GetProperty reads from either map and returns default(T) when the key is
 * absent. Change listeners are tracked as a list of keys, and SetProperty checks this list before
 * it stores the new value.
 */
using System;
using System.Collections.Generic;
using RadicalFramework;
using UnityEngine;
using System.Linq;
public abstract class HKBaseSprite : IBaseActionInterface, IDynamicPropertiesInterface
{
    public abstract void Run();
    
    //运行时动态数值
    protected Dictionary<string, HKBaseProperty> runtimeProperties =
        new Dictionary<string, HKBaseProperty>();

    //精灵元数据属性值
    protected Dictionary<string, HKBaseProperty> templateProperties =
        new DefaultDictionary<string, HKBaseProperty>();
    
    //属性是否开启广播监听
    public bool isPropertyChangeBroadCast =  true;
    
    //属性监听列表
    protected List<string> listenerFieldList= new List<string>();
    
    public Dictionary<string, HKBaseProperty> TemplateProperties
    {
        get { return templateProperties; }
        // The setter ignores assignments, so this always returns the field's dictionary; the same
        // holds for the other dictionary and list properties.
        set { }
    }

    public List<string> ListenerFieldList
    {
        get
        {
            return listenerFieldList;
        }
        set { }
    }

    public bool IsPropertyChagneBroadCast
    {
        get { return isPropertyChangeBroadCast;}
        set { isPropertyChangeBroadCast = value; }
    }

    public Dictionary<string, HKBaseProperty> RuntimeProperties
    {
        get { return runtimeProperties; }
        set { }
    }
    
    public void SetProperty<T>(string _key, T _value)
    {
        // Keys that were never bound are silently ignored, and nothing is stored.
        if (RuntimeProperties.TryGetValue(_key,out HKBaseProperty property)  )
        {
            //模板中没有该属性时，先保存原始值
            if(!TemplateProperties.ContainsKey(_key))
            {
                HKBaseProperty property1 = new HKBaseProperty(property.Key, property.Value);
                TemplateProperties.Add(_key,property1);
            }

            if (IsPropertyChagneBroadCast)
            {
                if (ListenerFieldList.Count > 0)
                {
                    // A null stored value is compared as default(T), because Get<T> is not called
                    // on it.
                    var oldValue = property.Value == null ? default(T) : property.Get<T>();
                    if (!object.Equals(_value, oldValue))
                    {
                        if (ListenerFieldList.Contains(_key))
                        {
                            NotificationPropertyChange<T>(_key, oldValue, _value);
                        }
                    }
                }
            }
            // The value is stored whether or not a notification was sent.
            property.Set<T>(_value);
        }
    }
    
    public void RemovePropertyChangeListener(string _key)
    {
        if (ListenerFieldList.Contains(_key))
        {
            ListenerFieldList.Remove(_key);
        }
    }

    public void NotificationPropertyChange<T>(string _key, T _oldValue, T _newValue)
    {

    }

    public IDynamicPropertiesInterface AddPropertyChagneListener<T>(string _key, Action<T, T> _action)
    {
        // A duplicate key logs an error and adds nothing; both paths return this so calls can be
        // chained.
        if (ListenerFieldList.Contains(_key))
        {
            HKDebug.Error($"重复添加监听 = {_key}");
            return this;
        }
        ListenerFieldList.Add(_key);
        return this;
    }

    public T GetProperty<T>(string _key, bool _templateData = false)
    {
        HKBaseProperty property;
        var openType = runtimeProperties;
        // Template data is used only if the key has a snapshot; otherwise the runtime value is
        // returned.
        if(_templateData )
        {
            if (templateProperties.ContainsKey(_key))
            {
                openType = templateProperties;
            }
        }
        
        
        if ( openType.TryGetValue( _key, out property))
        {
            return property.Get<T>();    
        }

        return default(T);
    }

    public void BindProperty(string _key)
    {
        BindProperty(_key, null);
    }

    public void BindProperty(string _key, object _value)
    {
        if (String.IsNullOrEmpty(_key))
        {
            return;
        }

        // An existing key keeps its first value, and the second bind only logs an error.
        if (!RuntimeProperties.ContainsKey(_key))
        {
            HKBaseProperty property = new HKBaseProperty(_key, _value);
            runtimeProperties.Add(_key,property);
        }
        else
        {
            Debug.LogError("Error = 重复绑定数据  =>  "+_key);
        }
    }

    public void BindAllField(object _scriptableObject)
    {
        if(_scriptableObject == null)
        {
            return;
        }

        // Each public and non-public instance field becomes a property keyed by its field name.
        var fieldInfos = _scriptableObject.GetType().GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
        
        foreach (var field in fieldInfos)
        {
            this.BindProperty(field.Name,field.GetValue(_scriptableObject));
        }
    }
    
    public virtual void Idle()
    {
    }
}
