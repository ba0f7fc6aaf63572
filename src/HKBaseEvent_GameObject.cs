/*
 * Event type that can carry a GameObject along with the base event's type and arguments.
 */
using UnityEngine;
using System;
using jaldatec.events;

public class HKBaseEvent_GameObject : BaseEvent
{
	public GameObject go;

	public HKBaseEvent_GameObject( Enum p_type, params object[] p_args )
		:base(p_type,p_args)
	{

	}

	/// <summary>
	/// Only this constructor sets go. The other leaves it null.
	/// </summary>
	public HKBaseEvent_GameObject( HKApplicationDefine.HKSystemEvent p_type, GameObject _go , params object[] p_args )
:base(p_type,p_args)
	{
		this.go = _go;

	}
}
