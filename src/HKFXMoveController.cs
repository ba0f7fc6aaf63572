/*
 * Forwards each trigger collision to triggerEvent, if a handler is set, passing the other
 * collider's GameObject.
 */
using UnityEngine;

public class HKFXMoveController : MonoBehaviour
{
	public delegate void MoveTriggerEvent(GameObject _go);
	public MoveTriggerEvent triggerEvent;
	
	void Start ()
	{
	
	}

	void Update ()
	{
	
	}

	void OnTriggerEnter(Collider _other)
	{
		if(triggerEvent != null)
		  {
		   triggerEvent(_other.gameObject);
		  }
	}
}
