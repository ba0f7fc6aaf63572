/// <summary>
/// 技能 5109: 血雾, 与 6003 相同, 由 HKXuewuCollider 在碰撞点调用 ExecuteHurt 造成伤害 (不限场景)
/// </summary>
public class HKSpell_5109 : HKSpell_6003 {

    public HKSpell_5109(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner) {
    }
}
