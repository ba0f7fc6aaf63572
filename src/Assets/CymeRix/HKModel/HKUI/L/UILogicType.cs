/*
 * Logic actions a button can fire, from attacks, spells and blocking to login, role creation and
 * moving between an instance and the city.
 */
namespace Assets.CymeRix.HKModel.HKUI.L
{
    /// <summary>
    /// 按钮的逻辑事件类型，HKUIManager 按它注册和查找 HKUIBaseL
    /// </summary>
    public enum UILogicType
    {
        spellEmpty,
        normalAttack,
        normalAttack_2,
        spell01,
        spell02,
        spell03,
        格挡,
        按压测试,
        登录,
        创建角色,
        进入副本,
        回到城市,
    }
}
