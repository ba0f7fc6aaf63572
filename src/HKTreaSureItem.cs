/*
 * Shows one resource value of the hero, chosen by type, in valueLabel, and refreshes it on every
 * enable. Clicks on the add icon and on the item icon raise onAddIconClick and onItemIconClick
 * with this item, which HKPlayerTreaSure turns into events.
 */
using UnityEngine;

public class HKTreaSureItem : MonoBehaviour
{
    public HKTreaSureDefine.TreaSureType type;
    public UISprite icoSp;
    public UISprite addIco;
    public UILabel valueLabel;
    public UISprite bgSp;
    public Vector2 icoSize = new Vector2(50, 50);
    public delegate void OnAddIconClickDelegate(HKTreaSureItem _item);
    public OnAddIconClickDelegate onAddIconClick;

    public delegate void OnItemIconClickDelegate(HKTreaSureItem _item);
    public OnItemIconClickDelegate onItemIconClick;

    void Awake()
    {
        // Click listeners are attached only for sprites that are assigned, so an item without an
        // add icon simply never raises onAddIconClick.
        if (addIco != null)
        {
            UIEventListener.Get(addIco.gameObject).onClick += OnAddIconClick;
        }
        if (icoSp != null)
        {
            UIEventListener.Get(icoSp.gameObject).onClick += OnItemIconClick; 
        }
    }

    void OnEnable()
    {
        RefreshData();
    }
    public void RefreshData()
    {
        // Skips the update until the hero exists. The label keeps its old text until then.
        if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero == null)
            return;
        // None and Setting slots, and slots without a label, show no value.
        if (type == HKTreaSureDefine.TreaSureType.None || type == HKTreaSureDefine.TreaSureType.Setting || valueLabel == null)
            return;
        switch (type)
        {
            case HKTreaSureDefine.TreaSureType.SP:
                // Stamina is shown as current/max, for example "45/120". PVPVigor below uses the
                // same form.
                valueLabel.text = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.energy + "/" + HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.max_energy;
                break;
            case HKTreaSureDefine.TreaSureType.Gold:
                // Gold and several other counters are cast to int and formatted by HKNumberUtil
                // with its second argument set to false.
                valueLabel.text = HKNumberUtil.ItemValueFormat_Gold((int)(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.gold), false);
                break;
            case HKTreaSureDefine.TreaSureType.Diamond:
                valueLabel.text = HKNumberUtil.ItemValueFormat_Diamond(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.GetAllDiamond(), false);
                break;
            case HKTreaSureDefine.TreaSureType.GuildMoney:
                valueLabel.text = HKNumberUtil.ItemValueFormat_Gold((int)(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.guildDonation), false);
                break;
            case HKTreaSureDefine.TreaSureType.Honor:
                valueLabel.text = HKNumberUtil.ItemValueFormat_Gold((int)(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.currHonor), false);
                break;
            case HKTreaSureDefine.TreaSureType.PVPVigor:
                valueLabel.text = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.currPVPVigor + "/" + HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.maxPVPVigor;
                break;
            case HKTreaSureDefine.TreaSureType.Integral:
                valueLabel.text = HKNumberUtil.ItemValueFormat_Gold((int)(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.currTitleIntegral),false);
                break;
            case HKTreaSureDefine.TreaSureType.GuildExp:
                // Guild experience comes from HKGuildNetData rather than from the hero data.
                valueLabel.text = HKNumberUtil.ItemValueFormat_Gold(HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().currExp,false);
                break;
            case HKTreaSureDefine.TreaSureType.DiceNum:
                valueLabel.text = HKNumberUtil.ItemValueFormat_Gold((int)(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.queromitDiceTimes), false);
                break;
            case HKTreaSureDefine.TreaSureType.MoJing:
                // This value is the count of items with model id 9450 held by HKRoleItemManager.
                valueLabel.text = HKNumberUtil.ItemValueFormat_Gold(HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(9450), false);
                break;
            default:
                break;
        }
    }

    private void OnAddIconClick(GameObject go)
    {
        // The click is forwarded only when a handler is subscribed.
        if (onAddIconClick != null)
            onAddIconClick(this);
    }

    private void OnItemIconClick(GameObject go)
    {
        if (onItemIconClick != null)
            onItemIconClick(this);
    }
}
