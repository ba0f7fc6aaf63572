/*
 * Forwards trigger enter and exit from this collider to target, passing its own object as from so
 * the target can tell which box fired.
 */
using UnityEngine;

public class HKSceneTrapBox : MonoBehaviour {

    public HKSceneTrapBase target;
    void OnTriggerEnter(Collider _collider)
    {
        if (target != null)
        {
            target.OnHKTriggerEnter(gameObject, _collider);
        }
    }
    void OnTriggerExit(Collider _collider)
    {
        if (target != null)
        {
            target.OnHKTriggerExit(gameObject, _collider);
        }
    }
}
