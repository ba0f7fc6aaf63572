/*
 * Keeps a direction arrow effect on the hero. The arrow loads lazily on the first toggle, then
 * each frame it follows the hero's position and either faces a target or copies the hero's
 * rotation. SetTarget turns the arrow toward a target with a 0.5 s DOTween rotation and only then
 * locks onto it.
 */
using UnityEngine;
using DG.Tweening;

public class HKHeroDirection : HKSingletonMonoBehaviour<HKHeroDirection>
{

    //英雄朝向的动效
    GameObject directionFx;

    public void SwithHeroDirArrow(bool _on)
    {
        if(null ==directionFx)
        {
            // The effect loads on the first call only, and later calls just toggle it. A fresh
            // instance starts with the hero's rotation.
            directionFx = HKResLoad.GetInstance().Load("FX_Com_Move_Direction", true, AssetBundleType.Prefab, "FX/CH/COM", false) as GameObject;
            if(null!=directionFx && null!=HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero)
            {
                directionFx.transform.eulerAngles = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.transform.eulerAngles;
            }
        }
        if(null !=directionFx)
        {
            directionFx.SetActive(_on);
        }
    }
	
	// Update is called once per frame
	void Update () {

        if (null != directionFx && null != HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero)
        {
            // Position follows the hero every frame, whether or not the arrow is active.
            directionFx.transform.position = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform.position;
        }

        if (null != directionFx)
        {
            // While a target is set the arrow tracks it; otherwise it copies the hero's rotation.
            // With no target and no hero the rotation is left as it is.
            if (null != target)
            {
                // LookAt runs every frame, so the arrow keeps tracking a moving target.
                directionFx.transform.LookAt(target);

            }
            else if (null != HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero)
            {
                directionFx.transform.localEulerAngles = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform.localEulerAngles;

            }
        }
	}

    Transform target;
    public void SetTarget(Transform _target)
    {

        // A null argument leaves any current target as it is. directionFx must already be loaded
        // by SwithHeroDirArrow.
        if (null != _target)
        {
            directionFx.transform.DOLookAt(_target.position, 0.5f).OnComplete(()=> {
                
                // The target is assigned only when the tween completes.
                target = _target;
            
            });
           
        }
        
    }
}
