/// <summary>
/// 穿脱装备时战力数字的变化方向
/// </summary>
public enum OPTIONTYPE
{
    STOP,       //不变
    ADD,        //增加
    REDUCTION,  //减少
}
