/*
 * Trigger on a 1v1 arena pickup: the first time the hero's collider enters after the object is
 * enabled, it sends one checkGetShenFu request.
 */
using UnityEngine;

public class JingJiChang1v1ShenFu : MonoBehaviour
{
    bool isEnter;
    private void OnEnable()
    {
        // Reset on every enable, so a re-enabled pickup can fire again.
        isEnter = false;
    }


    void OnTriggerEnter(Collider other)
    {
        if (isEnter)
            return;
        // Ignores colliders without an HKSpriteL, then accepts only the hero's own object.
        if (other.gameObject.GetComponent<HKSpriteL>()==null)
            return;
        if (other.gameObject == HKSpriteManager.GetInstance().Hero.gameObject)
        {
            isEnter = true;
            HKRequestManager.getInstance().checkGetShenFu();
        }
    }
}
