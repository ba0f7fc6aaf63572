/*
 * Fills eight labels with the current hero's stats, read from the sprite manager's Hero each time
 * UpdateInfo is called.
 */
using UnityEngine;

public class HKUIPauseHeroInfoWindow : MonoBehaviour
{
    public UILabel[] UILabels;

    public void UpdateInfo()
    {
        // UILabels must hold at least eight entries, in the order written below; index 0 gets
        // hp_max.
        var hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
        UILabels[0].text = hero.Data.hp_max.ToString();
        UILabels[1].text = hero.Data.attack.ToString();
        UILabels[2].text = hero.Data.defence.ToString();
        UILabels[3].text = hero.Data.critical.ToString();
        UILabels[4].text = hero.Data.critical_multiple.ToString();
        UILabels[5].text = hero.Data.critical_break.ToString();
        UILabels[6].text = hero.Data.critical_break_multiple.ToString();
        UILabels[7].text = hero.Data.turned_life_time.ToString();
    }
}
