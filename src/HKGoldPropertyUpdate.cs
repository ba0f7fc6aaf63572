/*
 * Shows the hero's gold, energy and diamond totals in three labels and lets callers update any one
 * of them by a numeric key.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKGoldPropertyUpdate : MonoBehaviour
{
    /// <summary>
    /// 金币
    /// </summary>
    public UILabel gold;
    /// <summary>
    /// 体力
    /// </summary>
    public UILabel soule;
    /// <summary>
    /// 钻石
    /// </summary>
    public UILabel diamond;

    public Dictionary<int, UILabel> propertys = new Dictionary<int, UILabel>();

    void Start()
    {
        // Keys 6, 103 and 102 route setValue to the energy, diamond and gold labels.
        // Dictionary.Add throws on a repeated key, so the mapping is built only here.
        propertys.Add(6, soule);
        propertys.Add(103, diamond);//diamond
        propertys.Add(102, gold);//gold
        init();


    }

    // Update is called once per frame
    void Update()
    {

    }

    public void init()
    {
        HKHeroL her = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
        gold.text = her.Data.gold + "";
        soule.text = her.Data.energy + "";
        diamond.text = her.Data.GetAllDiamond() + "";

    }

    public void setValue(int key, int value)
    {
        UILabel label;
        // A key with no mapped label is ignored.
        if (propertys.TryGetValue(key, out label))
        {
            label.text = value + "";
        }
    }

}
