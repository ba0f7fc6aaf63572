/*
 * Forwards trigger enter and exit on this collider to the HKNpcL on the parent object, and only
 * when the colliding object is the hero's own transform.
 */
using UnityEngine;

/// <summary>
/// 控制器碰撞对象
/// </summary>
public class HKNpcTriggerEnter : MonoBehaviour
{

    /// <summary>
    /// 进入碰撞体时
    /// </summary>
    /// <param name="other">碰撞的对象</param>
    private void OnTriggerEnter(Collider other)
    {
        // The HKNpcL must sit on the direct parent; without it both trigger events are ignored.
        HKNpcL npcL = base.transform.parent.gameObject.GetComponent<HKNpcL>();
        if (npcL == null)
        {
            return;
        }

        if (other.gameObject.transform == HKSpriteManager.GetInstance().Hero.transform)
        {
            npcL.TriggerEnter();
        }
    }

    private void OnTriggerExit(Collider other)
    {
        HKNpcL npcL = base.transform.parent.gameObject.GetComponent<HKNpcL>();
        if (npcL == null)
        {
            return;
        }

        if (other.gameObject.transform == HKSpriteManager.GetInstance().Hero.transform)
        {
            npcL.TriggerExit();
        }
    }
}
