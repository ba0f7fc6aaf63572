/*
 * Draws one on-screen button that, when pressed, calls AddBuff on the current hero from
 * HKSpriteManager with the buffid and level fields, which can be changed in the Inspector.
 */
using UnityEngine;

public class TestAddBuff : MonoBehaviour {
    
    public int level = 0;
    public int buffid = 1007;

	void OnGUI()
    {
        if (GUI.Button(new Rect(50,50,100,100),"addBuff"))
        {
            HKHeroL hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
            hero.AddBuff(buffid, level, 0, hero, null);
            
        }
    }
}
