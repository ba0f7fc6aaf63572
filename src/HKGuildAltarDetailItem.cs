/*
 * One donation option row on the guild altar screen. guildAltarType selects the table columns: 1
 * is the gold donation, and 2 and 3 are the two diamond tiers. SetData fills the reward and cost
 * labels from a Table_GuildUpModel, shows the cost in red when the player cannot afford it, and
 * shows remaining and maximum donations. The model is stored, so the button's click passes this
 * type and model to OnDonationClick.
 */
using UnityEngine;

/// <summary>
/// 公会祭坛捐献规则详情记录界面
/// </summary>
public class HKGuildAltarDetailItem : MonoBehaviour 
{
    public int guildAltarType = 0;
    public UILabel labelsExp;                           // 总经验数量
    public UILabel labelsMoney;                         // 总公会贡献数量
    public UILabel labelsProgressNum;                   // 总公会繁荣度数量
    public UILabel labelsGold;                          // 钻石or金币需要量
    public UISprite spriteGold;
    public UILabel labelDonationNum;                     // 可捐献次数
    public UIButton btnDonation;                        // 捐献按钮
    public delegate void OnDonationClickDelegate(int _type, Table_GuildUpModel _model);
    public OnDonationClickDelegate OnDonationClick = null;
    private Table_GuildUpModel currModel = null; // 当前配置数据
    void Awake()
    {
        // Registered in Awake, so the button is wired before any SetData call.
        EventDelegate.Add(btnDonation.onClick, OnBtnClick);
    }
    void OnBtnClick()
    {
        UIButton obj = UIButton.current;
        // UIButton.current identifies the button that fired, so only this row's own button
        // triggers the delegate.
        if (obj == btnDonation)
        {
            // A handler must be assigned to OnDonationClick before a click arrives. currModel is
            // null if the last SetData received null.
            OnDonationClick(guildAltarType, currModel);
        }
    }
    /// <summary>
    /// 设置当前item 数据类型
    /// </summary>
    public void SetData(Table_GuildUpModel model)
    {
        currModel = model;
        // Go by the values: `gold` holds GetAllDiamond() and `diamond` holds Data.gold. So the
        // type 1 gold branch compares against `diamond`, and types 2 and 3 compare against `gold`.
        int gold = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.GetAllDiamond(); // 玩家钻石数量
        int diamond = (int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.gold;    // 玩家金币数量
        if (model != null)
        {
            int guildAltarMaxNum = HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().guildAltarMaxNum;
            //捐献金币
            if (guildAltarType == 1)
            {
                labelsExp.text = "+" + model.donate_gold_guild_add_exp.ToString();
                labelsMoney.text = "+" + model.donate_gold_role_add_gongxian.ToString();
                labelsProgressNum.text = "+" + model.donate_gold_guild_add_jitian.ToString();
                // A cost of 5000 with 3000 gold owned prints the number in FF0000; at 5000 or more
                // owned it prints in c7e8ef.
                labelsGold.text = string.Format("[{0}]{1}[-]", (diamond < model.donate_gold_number) ? "FF0000" : "c7e8ef", model.donate_gold_number);
                //捐献剩余次数
                labelDonationNum.text = string.Format("[7eadb8]可捐献[-] [c7e8ef]{0}[2fdcd6] / [-]{1} 次", HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().GetGuildAltarLastNum(0), guildAltarMaxNum);
            }
            //捐献钻石
            else if (guildAltarType == 2)
            {
                labelsExp.text = "+" + model.donate_diamond1_guild_add_exp.ToString();
                labelsMoney.text = "+" + model.donate_diamond1_role_add_gongxian.ToString();
                labelsProgressNum.text = "+" + model.donate_diamond1_guild_add_jitian.ToString();
                labelsGold.text = string.Format("[{0}]{1}[-]", (gold < model.donate_diamond1_number) ? "FF0000" : "c7e8ef", model.donate_diamond1_number);
                //捐献剩余次数
                labelDonationNum.text = string.Format("[7eadb8]可捐献[-] [c7e8ef]{0}[2fdcd6] / [-]{1} 次", HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().GetGuildAltarLastNum(1), guildAltarMaxNum);
            }
            //捐献钻石
            else if (guildAltarType == 3)
            {
                labelsExp.text = "+" + model.donate_diamond2_guild_add_exp.ToString();
                labelsMoney.text = "+" + model.donate_diamond2_role_add_gongxian.ToString();
                labelsProgressNum.text = "+" + model.donate_diamond2_guild_add_jitian.ToString();
                labelsGold.text = string.Format("[{0}]{1}[-]", (gold < model.donate_diamond2_number) ? "FF0000" : "c7e8ef", model.donate_diamond2_number);
                //捐献剩余次数
                labelDonationNum.text = string.Format("[7eadb8]可捐献[-] [c7e8ef]{0}[2fdcd6] / [-]{1} 次", HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().GetGuildAltarLastNum(2), guildAltarMaxNum);
            }
            // Places the currency icon left of the centred cost label. Unary minus binds before
            // the integer division, so a width of 81 gives -81/2 = -40, then -50. This runs for
            // any type value, using the label's current width.
            float posX =  - labelsGold.width / 2 - 10;
            spriteGold.transform.localPosition = new Vector3(posX, spriteGold.transform.localPosition.y, 0);
        }
        else
        {
            // With no model, the labels are blanked and an error is logged; the icon position is
            // left unchanged.
            ClearProperty();
        }
    }
    /// <summary>
    /// 清空当前所有挂载字段
    /// </summary>
    public void ClearProperty()
    {
        // The log reports the guild grade from HKGuildNetData, not the model.
        HKDebug.Error(string.Format("没有获取当前等级为:{0}的捐献配置信息", HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().grade));
        labelsExp.text = string.Empty;
        labelsMoney.text = string.Empty;
        labelsProgressNum.text = string.Empty;
        labelsGold.text = string.Empty;
        labelDonationNum.text = string.Empty;
    }
}
