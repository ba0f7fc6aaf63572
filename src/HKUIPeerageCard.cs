/*
 * Fills one peerage card from a PeerageModel. ToInfo switches between a detail panel and an empty
 * panel, writes five numeric fields and rebuilds the list of property bonuses. It then picks a
 * bottom tip by comparing the model with the current, view and next models held by
 * HKPeerageManager. SetButton relabels the card's button and sets whether it works.
 * HKUIPeerageWindow drives two of these cards, one for the held peerage and one for the viewed
 * one.
 */
using UnityEngine;

public class HKUIPeerageCard : MonoBehaviour
{
    public GameObject[] Windows;

    public UILabel TitleUiLabel;

    public HKUIKeyValueUnit[] InfoUnits;

    public UIGrid PropertyRoot;
    public HKUIKeyValueUnit PropertyUnitPre;

    public HKUIButton button;
    public UILabel DownTips;
    public void ToInfo(PeerageModel _model)
    {
        // A null model means there is nothing to show: the title gets a placeholder, Windows[0]
        // (the detail panel) is hidden and Windows[1] is shown.
        if (_model == null)
        {
            TitleUiLabel.text = "无";
            Windows[0].SetActive(false);
            Windows[1].SetActive(true);
            return;
        }
        Windows[1].SetActive(false);
        Windows[0].SetActive(true);
        TitleUiLabel.text = _model.name_i18n;

        // InfoUnits needs at least five entries, in this fixed order: required points, daily
        // consumption, gold reward, honor reward and pvp reward.
        InfoUnits[0].SetValue(_model.need_integral.ToString());
        InfoUnits[1].SetValue(_model.day_consume.ToString());
        InfoUnits[2].SetValue(_model.reward_gold.ToString());
        InfoUnits[3].SetValue(_model.reward_honor.ToString());
        InfoUnits[4].SetValue(_model.reward_pvp.ToString());

        // Old property rows are destroyed first, so repeated calls don't stack rows.
        HKFindTools.DestoryAllChildren(PropertyRoot.transform);
        GameObject propertyObj = null;
        HKUIKeyValueUnit keyValueUnit = null;
        HKPropertyType type = null;
        foreach (var item in _model.PropertiesDict)
        {
            type = HKSpritePropertyDefine.GetPropertyType(item.Key);
            // Property IDs without a definition are logged and skipped, so the list can be shorter
            // than PropertiesDict.
            if (type == null)
            {
                HKDebug.Error("未定义属性ID：" + item.Key + "。看见联系阿杰");
                continue;
            }
            propertyObj = NGUITools.AddChild(PropertyRoot.gameObject, PropertyUnitPre.gameObject);
            keyValueUnit = propertyObj.GetComponent<HKUIKeyValueUnit>();
            keyValueUnit.SetData(type.keyname, "+" + item.Value.ToString());
            propertyObj.SetActive(true);
        }
        // Asks the UIGrid to lay out the newly added rows.
        PropertyRoot.repositionNow = true;

        // The tips are checked in order and the first match wins. If the held peerage's reward is
        // already received, the tip gives the daily reset hour.
        if (_model == HKSingletonMonoBehaviour<HKPeerageManager>.GetInstance().Data.currentModel &&
            HKSingletonMonoBehaviour<HKPeerageManager>.GetInstance().Data.hasReceive)
        {
            DownTips.text = string.Format("{0}每日{1}0{2}点重置", "[7EADB8]", "[2FDCD6]", "[7EADB8]");
        }
        else if (_model == HKSingletonMonoBehaviour<HKPeerageManager>.GetInstance().Data.ViewModel &&
            HKSingletonMonoBehaviour<HKPeerageManager>.GetInstance().Data.NextModel != null &&
            _model.level > HKSingletonMonoBehaviour<HKPeerageManager>.GetInstance().Data.NextModel.level)
        {
            // The viewed level lies beyond the next reachable level. For example, with NextModel
            // at level 6 and level 8 in view, level 7 is looked up and named as the peerage still
            // missing.
            var previousModel = HKSingletonMonoBehaviour<HKPeerageDataManager>.GetInstance().GetPeerageModelByLevel(_model.level - 1);
            DownTips.text = string.Format("{0}未获得{1}爵位无法升级", "[7EADB8]", "[2FDCD6]" + previousModel.name_i18n + "[7EADB8]");
        }
        else if (_model == HKSingletonMonoBehaviour<HKPeerageManager>.GetInstance().Data.ViewModel &&
            _model.level < HKSingletonMonoBehaviour<HKPeerageManager>.GetInstance().Data.currentLevel)
        {
            // The viewed peerage is lower than the one already held.
            DownTips.text = "[7EADB8]您已获得了更高等级爵位";
        }
        else
        {
            DownTips.text = string.Empty;
        }
    }
    public void SetButton(string _title, bool _isActive)
    {
        // The first UILabel under the button takes the title; if there is none, only the working
        // state changes.
        UILabel label = button.GetComponentInChildren<UILabel>();
        if (label != null)
        {
            label.text = _title;
        }
        button.SetWorkState(_isActive);
    }
}
