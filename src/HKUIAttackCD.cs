/*
 * Drives a cooldown fill on a health bar. On early frames it finds the monster from the sibling
 * HKUIXueTiao's data, then sets the fill to full while CdProc and the monster's Behavior exist.
 */
using UnityEngine;

public class HKUIAttackCD : MonoBehaviour {
    public UISprite CdProc;
    private HKSpriteMonsterL spriteMonsterL;

    private void Start()
    {
        HKDebug.Log("此处CD，有临时代码。","y","AI");
    }

    void Update()
    {
        if (spriteMonsterL == null)
        {
            HKSpriteL temp = gameObject.GetComponent<HKUIXueTiao>().data;
            if (temp != null)
            {
                spriteMonsterL = temp as HKSpriteMonsterL;
            }
            if(spriteMonsterL == null)
            {
                return;
            }
        }
        if (CdProc == null || spriteMonsterL.Behavior == null)
        {
            return;
        }
        CdProc.fillAmount = 1;
    }
}
