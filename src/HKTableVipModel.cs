/*
 * Binds the VIP table asset to the server data model: HKTableVipModel hands its serialized Datas
 * list to the HKScriptableObject base and names "vip_level" as the primary column. VipModel is one
 * row of that table, and it exposes vip_level as both PRIMARY_KEY and LUID.
 */
using System.Collections.Generic;

public class HKTableVipModel : HKScriptableObject<VipModel>
{
	public List<VipModel> Datas = new List<VipModel>();
	protected override List<VipModel> GetDatas ()
	{
		return Datas;
	}
	public override string GetPrimaryNameByServer ()
	{
		// This column name matches the field that PRIMARY_KEY reads, so the rows are keyed by VIP
		// level.
		return "vip_level";
	}
    public override string GetAssistNameByServer()
    {
        // Returning null means the table declares no assist column.
        return null;
    }
}
[System.Serializable]
public class VipModel : HKDataModelInterface
{
	public int vip_level;
	public int recharge_value_min;
	public int recharge_value_max;
	public int count_buy_gold;
	public string vip_level_desc_i18n;
	public int count_buy_sp;
	public int count_buy_vigor;
	public int count_shilian;
	public int count_skmj;
	public int count_mrzf;
	public int count_ins_elite;
	public string reward_daily;
	public int onetime_reward_gold;
	public string onetime_reward_mercen;
	public int onetime_reward_turned_id;
	public string onetime_reward_item;
	public string onetime_reward_fashion;
	public string onetime_buy_items;
	public int onetime_buy_gold;
	public int sale_price;
	public int sale_price_show;
	public int vip_title_id;
	public string vip_level_promotion_picture;
	public byte count_guild_shop_fresh;
	public byte count_mishi_buy;
	public byte count_guild_boss_buy;

    
    /// <summary>
    /// The getter and setter both go through vip_level. The setter narrows the value through byte
    /// before storing it.
    /// </summary>
    public int PRIMARY_KEY { get { return vip_level; } set { vip_level = (byte)value; }  }
    public int ASSIST_KEY { get; set; }
    /// <summary>
    /// The text form of vip_level serves as the row's identifier, and any value assigned here is
    /// discarded.
    /// </summary>
    public string LUID { get { return vip_level.ToString(); } set { } }


    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        // This always returns false, whatever field name or value is passed.
        return false;
    }

}
