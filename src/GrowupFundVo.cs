/// <summary>
/// Holds one growth-fund entry: id, VIP level, diamond amount, two description strings and a
/// percentage, with no behaviour.
/// </summary>
public class GrowupFundVo
{
    public int id;
    public int vip_lv;
    public int diamond;
    public string desc;
    public string buy_desc;
    public int percentage;
}
