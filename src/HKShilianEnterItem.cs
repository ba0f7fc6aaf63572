/*
 * Row for one trial model in a list, shown in a highlight or grey colour by whether the hero's
 * level is within the model's range. An open row shows stamina cost and remaining free entries,
 * and a closed one shows the level requirement.
 */
using UnityEngine;

public class HKShilianEnterItem : MonoBehaviour
{
    public UILabel labelName;
    public UILabel labelLevel;
    public UILabel labelTili;

    [HideInInspector]
    public Table_ShilianModel currModel;

    void Start()
    {

    }

    void Update()
    {

    }

    public void SetData(int heroLevl, int currInNum, Table_ShilianModel model)
    {
        currModel = model;
        // Both bounds are inclusive: open_level 20 and max_level 40 admit levels 20 through 40.
        bool isOpen = heroLevl >= model.open_level && heroLevl <= model.max_level;
        labelName.text = isOpen ? "[ba976a]" + model.shilian_name_i18n : "[777777]" + model.shilian_name_i18n;
        labelLevel.gameObject.SetActive(!isOpen);
        labelTili.gameObject.SetActive(isOpen);
        if (isOpen)
        {
            // Remaining free entries, clamped at 0: 5 free with 2 used shows 3/5, and 6 used shows
            // 0/5.
            if (currInNum >= model.free_enter_count)
            {
                currInNum = 0;
            }
            else
            {
                currInNum = model.free_enter_count - currInNum;
            }
            labelTili.text = string.Format("体力:{0}  次数{1}/{2}", model.cost_sp, currInNum, model.free_enter_count);
        }
        else
        {
            // Below open_level shows the unlock level; above max_level shows the full range.
            labelLevel.text = heroLevl < model.open_level ? model.open_level + "级开启" : string.Format("{0}-{1}级", model.open_level, model.max_level);
        }
    }
}
