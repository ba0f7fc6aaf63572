/*
 * Swaps three child objects in stages. Enable shows the first and, after StartTime seconds,
 * replaces it with the second, but only when exactly three are assigned. Close swaps the second
 * for the third and destroys the whole object one second later.
 */
using UnityEngine;
public class DoorTrap_Temp : HKTrapBase {

    public GameObject[] objs;
    public float StartTime = 0.5f;
    void Enable()
    {
        if (objs.Length != 3)
        {
            return;
        }
        objs[0].SetActive(true);
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(StartTime, delegate()
        {
            objs[0].SetActive(false);
            objs[1].SetActive(true);
        });
    }
    void Close()
    {
        objs[1].SetActive(false);
        objs[2].SetActive(true);
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1, delegate()
        {
            if (gameObject != null)
            {
                GameObject.Destroy(gameObject);
            }
        });
    }
}
