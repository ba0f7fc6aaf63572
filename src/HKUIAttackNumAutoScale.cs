/*
 * Rescales its object every frame by sqrt(distance to the main camera / Fomat); a distance of 16
 * with Fomat 4 gives a scale of 2.
 */
using UnityEngine;

public class HKUIAttackNumAutoScale : MonoBehaviour
{
    public float Fomat;

    void Update()
    {
        GameObject obj = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCameraGameObject();
        if (obj != null)
        {
            float len = Vector3.Distance(transform.position, obj.transform.position);
            
            float Newlen = len / Fomat;
            Newlen = Mathf.Sqrt(Newlen);
            transform.localScale = new Vector3(Newlen, Newlen,Newlen);
        }
    }
}
