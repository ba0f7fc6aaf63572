/// <summary>
/// 从所有数据表获取的关键参数
/// </summary>
public class HKGameParam
{
    /// <summary>
    /// Has no initializer, so it reads 0 until assigned; every other field here without an
    /// initializer also takes the language default: 0 for numbers, false for booleans, null for
    /// strings.
    /// </summary>
    public static float lightStateFirstAddHP;
    public static float lightStateHoldAddHPInterval = 3.0f;         // 间隔时间
    public static float lightStateHoldAddHPValue = 0.03f;          // 回血系数  0.03也就是3%
    public static float fireStateAddDef = 0.3f;                    // 火焰状态增加 0.3心防御
    public static int pvp1v1NeedVigor = 3;                          // 1v1 单次需要消耗的体力值
    public static int huntKillNeedVigor = 20;                       // 猎杀单次需要消耗的精力值
    public static int guild_create_level_limit = 18;                // 创建  行会要求 最低等级
    public static int guild_create_diamond;                         // 创建  行会要求 钻石
    public static int instance_reborm_diamond;                      // 副本重生开销 钻石
    public static int shilian_monster_group = 100;                  // 试炼怪物一共有多少
    public static int shilian_day_free_Enter_count;                 // 每天免费的试炼副本次数
    public static int guild_day_exp_max = 2000;                     // 行会每天最大经验 2000
    public static int time_fam_revive_need_diamond;                 // 时光倒流复活需要的钻石
    /// <summary>
    /// By default this gives 5 diamonds unlocked versus 10 locked, so the locked case costs twice
    /// as much.
    /// </summary>
    public static int equip_magic_diamond = 5;                      // 元素之灵随机库列强化最少花费钻石数（锁不住的情况下）5钻石
    public static int equip_magic_lock_diamond = 10;                // 元素之灵参与随机强化的最少花费钻石数（锁住的情况下）10钻石
    public static int tianti_interval = 9;                          // 天梯等待倒计时间隔
    public static int tianti_limit_time = 600;                      // 天梯模式限时时间
    /// <summary>
    /// This time range, like hunt_kill_open_time and guild_boss_reset_time, is kept as raw text;
    /// nothing in this class parses or checks it.
    /// </summary>
    public static string lymj_open_over_time;                       // 猎影秘境1段活动时间范围-遭遇战1活动时间范围
    public static int guild_boss_relive_num;                        // 行会boss最大复活次数
    public static int turned_lv1_time = 30;                         // 时光倒流 复活 显示时间
    public static int mrzf_moppingup_vip_level;                     // 每日战斗一键挂机的VIP等级
    public static string hunt_kill_open_time;                       // 猎杀开放时间
    public static bool has_cdkey;                                   // 有没有开卡充值
    public static int social_friend_limit;                          // 好友数量上限
    public static int social_blacklist_limit;                       // 黑名单上限
    public static int social_apply_limit;                           // 申请列表大小
    public static int social_give_sp_limit;                         // 关怀好友次数
    public static int social_sp_limit;                              // 每日接受体力赠送次数

    public static int mercen_putong_recruit_free_max_count = 4;     // 佣兵普通招募每日免费最大次数
    public static int mercen_putong_recruit_gold = 5000;            // 佣兵普通招募金币
    public static int mercen_shensheng_recruit_diamond = 99;        // 佣兵神圣召唤钻石消费
    public static int mercen_shensheng10_recruit_diamond = 999;     // 佣兵神圣召唤钻石消费

    public static string guild_boss_reset_time;                     // 行会BOSS重置时间
    /// <summary>
    /// A normal reset's cost in guild experience; guild_boss_super_reset is a super reset's, in diamonds.
    /// </summary>
    public static int guild_boss_comm_reset;                        // 行会BOSS是否可以重置
    public static int guild_boss_super_reset;                       // 行会BOSS是否可以重置
    public static string open_recommend_win;                        // 是否开启在线推荐

    /// <summary>
    /// Defaults to false, so sharing stays off unless a loaded value sets it.
    /// </summary>
    public static bool facebook;                                         // 是否开始facebook分享
    public static int equip_refine_level_min;                       // 装备洗练最小开启等级
    public static int equip_xilian_level_min;                       // 装备洗炼等级
    public static float suitRefine_percentage;                      // 套装强化收磨灭的概率
    public static float sophisticate_percentage;                    // 套装升阶收磨灭的概率

    public static int gmc_tired_value;                              // 那个角色自己计时的时长
    public static int gmc_continue_time;                            // 角色在线多长时间，会调到关爱的时长
    public static int bathHolyLightLevel = 20;                  // 沐浴圣光的开放等级

    /// <summary>
    /// The three tiers are separate floats rather than an array, so each one is read by its own
    /// name.
    /// </summary>
    public static float world_boss_add_radion_one;                      // 增加接活动的时间
    public static float world_boss_add_radion_two;                      // 增加接活动的时间
    public static float world_boss_add_radion_three;                      // 增加接活动的时间
    public static int world_chat_level_limit = 10;                      // 等级要求
    public static int guild_offline_minute_res;                             // 行会的离线加速时间
}
