/*
 * Declares one method, which registers a listener taking two values of type T under a string
 * property key.
 */
using System;

/// <summary>
/// 动态属性集合：可监听属性变化（AddPropertyChagneListener 返回自身，便于连写）
/// </summary>
public interface IDynamicPropertiesInterface
{
    IDynamicPropertiesInterface AddPropertyChagneListener<T>(string _key, Action<T, T> _action);
}
