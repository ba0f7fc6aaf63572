/*
 * Fills the box reward popup for a boss stage with three reward groups, each in its own grid:
 * first-place rank rewards, kill rewards and box rewards. All groups share one pooled list of
 * GuildAltarGiftItem instances. Each Set*Reward method starts at the next free index, reuses or
 * instantiates items, moves them into its grid and returns the index after its last entry. SetData
 * then hides pooled items past that index and repositions the grids. The close button hides the
 * popup and broadcasts CMD_CLOSE_UI with 1.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKGuildTeamBoxTips : MonoBehaviour
{
    public GameObject tipsClose; // 关闭
    public UIGrid gridRank; // 排名奖励
    public UIGrid gridKill; // 击杀奖励
    public UIGrid gridBox; // 宝箱奖励
    public GameObject itemGoodPre; // 物品预制

    void Start()
    {
        UIEventListener.Get(tipsClose).onClick += OnTipsClose;
    }
    // 界面关闭事件
    void OnTipsClose(GameObject go)
    {
        if (go == tipsClose)
        {
            gameObject.SetActive(false);
            HKEventSystem.getInstance().broadcastEvent(HKEventSystem.CMD_CLOSE_UI, 1);
        }
    }
    // 物品实例列表
    List<GuildAltarGiftItem> itemGoodList = new List<GuildAltarGiftItem>();

    public void SetData(Table_GuildBossConfigModel currBossConfigModel)
    {
        gameObject.SetActive(true);
        // A running slot index goes through the pool: with 3 rank, 2 kill and 4 box entries, rank
        // uses slots 0-2, kill 3-4, box 5-8, and 9 comes back.
        int index = 0;
        index = SetRankReward(index);
        index = SetKillReward(currBossConfigModel, index);
        index = SetBoxReward(currBossConfigModel, index);

        // 隐藏多余的物品
        if (itemGoodList.Count > index)
        {
            // Items from earlier, larger reward sets stay in the pool; with 12 pooled and 9 used,
            // slots 9-11 are hidden.
            for (int i = index, count = itemGoodList.Count; i < count; i++)
            {
                itemGoodList[i].gameObject.SetActive(false);
            }
        }
        gridRank.Reposition();
        gridKill.Reposition();
        gridBox.Reposition();
    }
    /// <summary>
    /// 设置奖励排名
    /// </summary>
    /// <param name="_index"></param>
    /// <returns></returns>
    int SetRankReward(int _index)
    {
        // 获取数据模型
        Table_GuildBossRankRewardModel rankRewardModel = HKGuildBossRankRewardManager.GetInstance().GetGuildBossRankRewardModelByFirst();

        // Currency amounts are added as extra entries only when positive. Dictionary.Add throws if
        // the parsed items already hold the same key.
        Dictionary<string, string> dict = CommonTools.ParseGoodItem(rankRewardModel.items);
        if (rankRewardModel.gold > 0) dict.Add("gold", rankRewardModel.gold.ToString());
        if (rankRewardModel.diamond > 0) dict.Add("diamond", rankRewardModel.diamond.ToString());
        if (rankRewardModel.gongxian > 0) dict.Add("guildMoney", rankRewardModel.gongxian.ToString());

        int index = 0;
        GuildAltarGiftItem itemGood;
        foreach (var item in dict)
        {
            // Reuses the pooled item at the absolute slot if it exists. Otherwise it creates one,
            // hooks its click and appends it, which keeps the list index equal to the slot.
            if (itemGoodList.Count > index + _index)
            {
                itemGood = itemGoodList[index + _index];
            }
            else
            {
                GameObject go = Instantiate(itemGoodPre);
                itemGood = go.GetComponent<GuildAltarGiftItem>();
                UIEventListener.Get(go).onClick += OnItemClick;
                itemGoodList.Add(itemGood);
            }
            // Reparenting moves a reused item out of whichever grid it sat in last time.
            itemGood.transform.parent = gridRank.transform;
            itemGood.transform.localPosition = Vector3.zero;
            itemGood.transform.localScale = Vector3.one;
            itemGood.gameObject.SetActive(true);
            // The name is the position within this group, not the pool slot.
            itemGood.name = index.ToString();
            itemGood.SetData(item.Key, item.Value);
            index++;
        }
        // Returns the start slot plus this group's entry count.
        return dict.Count + _index;
    }
    /// <summary>
    /// 设置击杀奖励
    /// </summary>
    /// <param name="_model"></param>
    /// <param name="_index"></param>
    /// <returns></returns>
    int SetKillReward(Table_GuildBossConfigModel _model, int _index)
    {
        // Same steps as SetRankReward, using the stage's own items and currencies, with banggong
        // mapped to the guildMoney key.
        Dictionary<string, string> dict = CommonTools.ParseGoodItem(_model.items);
        if (_model.gold > 0) dict.Add("gold", _model.gold.ToString());
        if (_model.diamond > 0) dict.Add("diamond", _model.diamond.ToString());
        if (_model.banggong > 0) dict.Add("guildMoney", _model.banggong.ToString());

        int index = 0;
        GuildAltarGiftItem itemGood;
        foreach (var item in dict)
        {
            if (itemGoodList.Count > index + _index)
            {
                itemGood = itemGoodList[index + _index];
            }
            else
            {
                GameObject go = Instantiate(itemGoodPre);
                itemGood = go.GetComponent<GuildAltarGiftItem>();
                UIEventListener.Get(go).onClick += OnItemClick;
                itemGoodList.Add(itemGood);
            }
            itemGood.transform.parent = gridKill.transform;
            itemGood.transform.localPosition = Vector3.zero;
            itemGood.transform.localScale = Vector3.one;
            itemGood.gameObject.SetActive(true);
            itemGood.name = index.ToString();
            itemGood.SetData(item.Key, item.Value);
            index++;
        }
        return dict.Count + _index;

    }
    /// <summary>
    /// 设置宝箱奖励
    /// </summary>
    /// <param name="_model"></param>
    /// <param name="_index"></param>
    /// <returns></returns>
    int SetBoxReward(Table_GuildBossConfigModel _model, int _index)
    {
        // Box rewards have only parsed items and no currency entries.
        Dictionary<string, string> dict = CommonTools.ParseGoodItem(_model.items_goods);
        int index = 0;
        GuildAltarGiftItem itemGood;
        foreach (var item in dict)
        {
            if (itemGoodList.Count > index + _index)
            {
                itemGood = itemGoodList[index + _index];
            }
            else
            {
                GameObject go = Instantiate(itemGoodPre);
                itemGood = go.GetComponent<GuildAltarGiftItem>();
                UIEventListener.Get(go).onClick += OnItemClick;
                itemGoodList.Add(itemGood);
            }
            itemGood.transform.parent = gridBox.transform;
            itemGood.transform.localPosition = Vector3.zero;
            itemGood.transform.localScale = Vector3.one;
            itemGood.gameObject.SetActive(true);
            itemGood.name = index.ToString();
            itemGood.SetData(item.Key, item.Value);
            index++;
        }
        return dict.Count + _index;
    }

    void OnItemClick(GameObject go)
    {
        GuildAltarGiftItem item = go.GetComponent<GuildAltarGiftItem>();
        // Entries with an item id of 0 or less show no item tips.
        if (item.itemDataId > 0)
        {
            CommonTools.ShowItemTips(item.itemDataId);
        }
    }
}
