/*
 * Forwards Unity trigger and collision events to two callbacks, passing the other object's
 * GameObject. Trigger enter and collision enter both go to GameObjectEnter, both exits go to
 * GameObjectExsit, and a callback left unassigned is skipped.
 */
using System;
using UnityEngine;


public class HKCollider : MonoBehaviour
{
    public Action<GameObject> GameObjectEnter;
    public Action<GameObject> GameObjectExsit;

    private void OnTriggerEnter(Collider _collider)
    {
        if (GameObjectEnter != null)
        {
            GameObjectEnter(_collider.gameObject);
        }
    }

    private void OnTriggerExit(Collider _collider)
    {
        if (GameObjectExsit != null)
        {
            GameObjectExsit(_collider.gameObject);
        }
    }

    private void OnCollisionEnter(Collision _collider)
    {
        if (GameObjectEnter != null)
        {
            GameObjectEnter(_collider.gameObject);
        }
    }

    private void OnCollisionExit(Collision _collider)
    {
        if (GameObjectExsit != null)
        {
            GameObjectExsit(_collider.gameObject);
        }
    }
}
