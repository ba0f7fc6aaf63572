/*
 * Pairs a fixed string key with a replaceable object value for the property interface.
 */
using System;
using jaldatec.events;
using UnityEngine;
using Object = UnityEngine.Object;


public class HKBaseProperty : IPropertyInterface
{
    private readonly string key;

    private object value;


    public string Key { get { return key; } }

    public object Value { get { return value; } }

    public void Set<T>(object _object)
    {
        value = _object;
    }

    public T Get<T>()
    {
        // This is a plain cast: a mismatched type throws InvalidCastException, and a null value
        // with a value-type T throws NullReferenceException.
        return (T) value;
    }


    #region Constructor

    public HKBaseProperty(string _key, object _value)
    {
        key = _key;
        value = _value;
    }

    public HKBaseProperty(string _key)
    {
        key = _key;
        value = null;
    }

    #endregion
}
