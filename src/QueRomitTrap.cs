/*
 * A tile marker that attaches its color's effect to the object, raised 0.2 above it, and despawns
 * that effect when the component is disabled.
 */
using UnityEngine;

public class QueRomitTrap : MonoBehaviour {

    GameObject effct;
    public void Init(QueRomitDefine.QRColorType _color)
    {
        HKEffectDataBase effectData = new HKEffectDataBase();
        effectData.path = QueRomitDefine.ColorEffectDict[_color];
        effectData.IsRelativelyCoordinate = true;
        HKDebug.Log("path = "+effectData.path);
        effct = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectData, gameObject);
        effct.transform.position += Vector3.up * 0.2f;
    }

    private void OnDisable()
    {
        if (effct != null)
        {
            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(effct);
        }
    }
}
