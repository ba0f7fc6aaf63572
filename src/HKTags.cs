/// <summary>
/// 特效标签: 挂在角色身上的特效用 AllTheTags 打上标签, 换装/换特效时按标签查找和删除
/// </summary>
public class HKTags
{
    public const string TAG_FX_NORMAL_BIND = "TAG_FX_NORMAL_BIND";          //普通绑定特效
    public const string TAG_FX_PROJECT_SHADOW = "TAG_FX_PROJECT_SHADOW";    //投影
    public const string TAG_FX_MERCEN_HALO = "TAG_FX_MERCEN_HALO";          //佣兵光环
    public const string TAG_FX_STRENGTHEN = "TAG_FX_STRENGTHEN";            //强化特效
    public const string TAG_FX_STONE = "TAG_FX_STONE";                      //宝石特效
    public const string TAG_FX_WING = "TAG_FX_WING";                        //翅膀
    public const string TAG_WING_IGNORE_SHADER = "TAG_WING_IGNORE_SHADER";  //翅膀不换shader
    public const string TAG_FX_FASHION_BIND = "TAG_FX_FASHION_BIND";        //时装特效
    public const string TAG_FX_EQUIP_DEFAULT = "TAG_FX_EQUIP_DEFAULT";      //装备默认特效
}
