using System;

/// <summary>
/// 动态属性集合：按名字绑定、读写属性，并可监听属性变化（AddPropertyChagneListener 返回自身，便于连写）
/// </summary>
public interface IDynamicPropertiesInterface
{
    void BindAllField(object _scriptableObject);

    T GetProperty<T>(string _key, bool _templateData = false);

    void SetProperty<T>(string _key, T _value);

    IDynamicPropertiesInterface AddPropertyChagneListener<T>(string _key, Action<T, T> _action);

    void RemovePropertyChangeListener(string _key);
}
