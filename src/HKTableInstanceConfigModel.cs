/*
 * Holds instance_config rows in Datas, which GetDatas returns; each row has scene resources, text
 * keys, team and time settings, fixed rewards and per-monster-kind counts. GetRewardList turns the
 * add_goods string into (item id, count) pairs and keeps only items usable by the hero's current
 * occupation. That lookup depends on the sprite manager's hero and on the item data manager, so it
 * can run only once both singletons are available.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class HKTableInstanceConfigModel : HKScriptableObject<HKInstanceConfig>
{
    /// <summary>
    /// Lists all 23 table columns in declaration order; local_add_goods is not among them.
    /// </summary>
    public static string[] syncFields =
    {
        "id", "bg_pic", "map_resource", "scene_name_i18n", "title_i18n", "instance_desc_i18n",
        "instance_model_id", "team_type", "maintain_minute", "gs_recommend", "add_gold",
        "add_diamond", "add_exp", "add_goods", "random_goods_mobs", "random_goods_elite",
        "random_goods_boss", "monster_count_mobs", "monster_count_elite", "monster_count_boss",
        "random_goods_box", "monster_count_box", "element"
    };

    public List<HKInstanceConfig> Datas = new List<HKInstanceConfig>();

    protected override List<HKInstanceConfig> GetDatas()
    {
        return Datas;
    }
}


//HKInstanceConfig对应instance_config.xls表
[Serializable]
public class HKInstanceConfig : HKDataModelInterface
{
    public int id;
    public string bg_pic;
    public string map_resource;
    public string scene_name_i18n;
    public string title_i18n;
    public string instance_desc_i18n;
    public int instance_model_id;
    public int team_type;
    public int maintain_minute;
    public int gs_recommend;
    public int add_gold;
    public int add_diamond;
    public int add_exp;
    public string add_goods;

    public int random_goods_mobs;
    public int random_goods_elite;
    public int random_goods_boss;
    public int monster_count_mobs;
    public int monster_count_elite;
    public int monster_count_boss;
    public int random_goods_box;
    public int monster_count_box;
    public int element;
    //自定义 Field结束

    [NonSerialized] private List<KeyValuePair<int, int>> local_add_goods = new List<KeyValuePair<int, int>>();

    public int PRIMARY_KEY
    {
        get { return id; }
        // The empty setter leaves id unchanged, so PRIMARY_KEY can change only through id.
        set { }
    }

    /// <summary>
    /// The same list object is cleared and refilled by each GetRewardList call.
    /// </summary>
    public List<KeyValuePair<int, int>> Local_add_goods
    {
        get => local_add_goods;
        set => local_add_goods = value;
    }

    /// <summary>
    /// Returns Local_add_goods itself, not a copy, so a list returned earlier changes when the
    /// method runs again. For example, "1001|5#1002|1" gives [(1001, 5)] if item 1002 is limited to
    /// another occupation, and [(1001, 5), (1002, 1)] if it is not.
    /// </summary>
    public List<KeyValuePair<int, int>> GetRewardList()
    {
        // Clearing first makes the list reflect only the current add_goods and occupation, even
        // when it returns early on empty input.
        Local_add_goods.Clear();
        string add_goods = this.add_goods;
        if (string.IsNullOrEmpty(add_goods))
        {
            return Local_add_goods;
        }

        string[] goodsArray = add_goods.Split('#');
        foreach (string g in goodsArray)
        {
            string[] str = g.Split('|');
            // Entries without exactly one '|', such as "1001" or "1|2|3", are skipped.
            if (str.Length != 2)
            {
                continue;
            }

            // int.Parse throws on non-numeric text such as "a|1", which ends the whole call rather
            // than skipping the entry.
            int goodsid = int.Parse(str[0]);
            int goodsnum = int.Parse(str[1]);
            // The occupation is read anew for each entry, so the result depends on the hero at
            // call time.
            int occupation = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.occupation;
            HKItemDataBase item = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(goodsid);
            // Ids unknown to the item data manager are dropped silently.
            if (item == null)
            {
                continue;
            }

            // An occupation_limit of -1, the default in HKItemDataBase, accepts every occupation;
            // any other value must equal the hero's occupation.
            if (item.occupation_limit == -1 || item.occupation_limit == occupation) //通用物品
            {
                KeyValuePair<int, int> temp = new KeyValuePair<int, int>(goodsid, goodsnum);
                this.Local_add_goods.Add(temp);
            }
        }

        return Local_add_goods;
    }

    public int ASSIST_KEY { get; set; }

    //service sync使用，作为unique ID，一般是填PRIMARY_KEY
    public string LUID
    {
        get { return id.ToString(); }
        set { }
    }

    //根据 serverfiled 赋值 ，可以初始化 modle里 服务器没有 仅客户端使用的字段
    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        return false;
    }
}
