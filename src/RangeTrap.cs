/*
 * Runs the trap's configured trigger chain when the hero's collider enters or leaves this volume,
 * and sets isEnter to match. Only colliders with an HKSpriteL that is an HKHeroL count. Entry and
 * exit both call the same Excuted, so the whole configured sequence is scheduled on each crossing.
 */
using UnityEngine;

public class RangeTrap : HKTrapBase
{
    /// <summary>
    /// 进入检测
    /// </summary>
    public bool isEnter;

    private void OnTriggerEnter(Collider collision)
    {
        HKDebug.Log("有东西进来了", "g", "HKDEBUG");
        if (collision.gameObject != null)
        {
            HKSpriteL hkSpriteL = collision.gameObject.GetComponent<HKSpriteL>();
            if (null != hkSpriteL && hkSpriteL is HKHeroL)
            {
                isEnter = true;
                Excuted(gameObject, result => 
                {
                    if (result)
                    {

                    }
                });
                
            }
        }
    }

    private void OnTriggerExit(Collider collision)
    {
        HKDebug.Log("有东西出去 了", "g", "HKDEBUG");
        if (collision.gameObject != null)
        {
            HKSpriteL hkSpriteL = collision.gameObject.GetComponent<HKSpriteL>();
            if (null != hkSpriteL && hkSpriteL is HKHeroL)
            {
                isEnter = false;
                Excuted(gameObject, result =>
                {
                    if (result)
                    {

                    }

                });
            }
        }
    }
	
}
