/*
 * Carries a property name with its old and new values. The constructor and PropertyChangeEvent
 * have empty bodies.
 */
using UnityEngine;

public class HKPropertyChangeEvent
{
	public const string PROPERTY_CHANGE = "propertyChange";

	// 属性名
	public string property;

	// 旧属性值
	public object oldValue;

	// 属性值
	public object newValue;

	public HKPropertyChangeEvent()
	{

	}

	public void PropertyChangeEvent(string _type, bool _bubbles, bool _cancelable)
	{
	}
}
