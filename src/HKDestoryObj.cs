/*
 * Destroys either a given GameObject or the GameObject this component is attached to.
 */
using UnityEngine;

public class HKDestoryObj : MonoBehaviour
{
    public void DestoryOther(GameObject obj)
    {
        GameObject.Destroy(obj);
    }

    public void DestoryMe()
    {
        GameObject.Destroy(this.gameObject);
    }
}
