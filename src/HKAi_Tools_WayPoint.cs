/********************************************************************
	created:	2018/12/8
	created:	8:12:2018   15:32
	filename: 	e:/Main/Projects/Scripts/Solnoro_Ai/Node/BasicNode/HKAi_Tools_WayPoint.cs
	file path:	e:/Main/Projects/Scripts/Solnoro_Ai/Node/BasicNode
	file base:	HKAi_Tools_WayPoint
	file ext:	cs
	
	purpose:	路过的点，用于怪物更具玩家刷怪
*********************************************************************/
using System;
using UnityEngine;

/// <summary>
/// Trigger marker that runs a callback once when the owner of a given AI node walks into it, and
/// then destroys itself.
/// </summary>
public class HKAi_Tools_WayPoint : MonoBehaviour
{
    private Action action;
    private bool isInit;
    private HKAiNode node;
    public void Init(HKAiNode _triggerGameObject, Action _action)
    {
        node = _triggerGameObject;
        action = _action;
        // Adds a 0.3 by 1 by 0.3 trigger box. In Unity physics, trigger events also need a
        // Rigidbody on one of the two objects.
        BoxCollider box = this.gameObject.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(0.3f, 1f, 0.3f);
        isInit = true;
    }

    void Update()
    {
        // isInit spares a marker that has not been initialised; once initialised, losing the node
        // destroys the marker.
        if (isInit && this.node == null)
        {
            GameObject.Destroy(this.gameObject);
        }
    }

    void OnTriggerEnter(Collider _collision)
    {
        // If the owner is gone, the marker removes itself instead of firing.
        if (node.ownerL == null || node.ownerL.gameObject == null)
        {
            GameObject.Destroy(this.gameObject);
            return;
        }
        // Only the owner's own GameObject fires the action; other colliders are ignored.
        if (_collision.gameObject == node.ownerL.gameObject)
        {
            action();
            GameObject.Destroy(this.gameObject);
        }
    }
}
