/*
 * Shows one teammate entry: head icon by job, name, level, HP bar and buff grid. SetData resets HP
 * to full and tints the icon white when online, cyan otherwise. Buffs come from the hero's local
 * sprite when one exists. ChangeHP and HeroBuffUpDate apply later updates from the owning window.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKTeamHeroInfoItem : MonoBehaviour
{
    public UISprite spriteHead;
    public UILabel labelName;
    public UILabel labelGrade;
    public UISlider sliderHP;
    public HKUIBuffGrid gridBuff;

    [HideInInspector]
    public TeamHeroItem currTeamHeroItem;
    List<ServerBackBaseBuff> buffList = new List<ServerBackBaseBuff>();

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetData(TeamHeroItem teamHeroItem)
    {
        currTeamHeroItem = teamHeroItem;
        string icon = HKIconDefine.getHeadIconByOcc(teamHeroItem.job);
        HKIconManager.SetImage(spriteHead, HKAtlasDefine.COMMON_ICON, icon, false);
        spriteHead.color = teamHeroItem.isOnline ? new Color(1.0f, 1.0f, 1.0f) : new Color(0f, 1.0f, 1.0f);
        labelName.text = teamHeroItem.heroName;
        labelGrade.text = teamHeroItem.grade.ToString();
        sliderHP.value = 1;

        HKSpriteL hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpriteByLocalId(teamHeroItem.heroId + string.Empty);
        if (hero == null)
        {
            // Buffs update only when the hero's sprite exists locally; otherwise the grid is
            // cleared.
            gridBuff.UpdateBuff(buffList);
            return;
        }

        HeroBuffUpDate(hero.spriteServerBackBuff.buffList);
    }

    public void HeroBuffUpDate(List<ServerBackBaseBuff> _buffls)
    {
        gridBuff.UpdateBuff(_buffls);
    }

    public void ChangeHP(int currHP, int maxHP)
    {
        // Float division: 50 of 200 gives 0.25, and a maxHP of 0 yields infinity or NaN rather
        // than an exception. From here the tint follows HP above zero instead of online state.
        float hpValue = (float)currHP / (float)maxHP;
        sliderHP.value = hpValue;
        spriteHead.color = currHP > 0 ? new Color(1.0f, 1.0f, 1.0f) : new Color(0f, 1.0f, 1.0f);
    }


}
