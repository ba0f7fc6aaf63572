/*
 * Popup explaining a trial model's level limits. SetData first shows it, then fills the name and
 * range text when the hero's level is outside the model's bounds. Otherwise it hides itself again,
 * and the close button hides it as well.
 */
using UnityEngine;

public class HKUILevelLimitsTips : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject closeObj;
    public UILabel labelLevelLimitsName;
    public UILabel labelLevelLimitsDesc;

    void Start()
    {
        UIEventListener.Get(this.closeObj).onClick += new UIEventListener.VoidDelegate(this.OnCloseClick);
    }

    private void OnCloseClick(GameObject go)
    {
        base.gameObject.SetActive(false);
    }

    public void SetData(Table_ShilianModel currModel)
    {
        base.gameObject.SetActive(true);
        int lv = (int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.level;
        int enterTimes = HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().Data.HasEnterTimes;
        if (lv < currModel.open_level || lv > currModel.max_level)
        {
            this.labelLevelLimitsName.text = string.Format("{0}模式", currModel.shilian_name_i18n);
            // A max_level of 200 is shown as no upper limit, only "level and above".
            if (currModel.max_level == 200)
            {
                this.labelLevelLimitsDesc.text = string.Format("[7eadb8]仅限 Lv. [c7e8ef]{0}及以上[-] 玩家进入", currModel.open_level);
            }
            else
            {
                this.labelLevelLimitsDesc.text = string.Format("[7eadb8]仅限 Lv. [c7e8ef]{0}[-] - Lv. [c7e8ef]{1}[-] 玩家进入", currModel.open_level, currModel.max_level);
            }
        }
        else
        {
            OnCloseClick(null);
        }
    }
}
