/// <summary>
/// 技能 5135: 与 5050 相同, 释放者隐去后在 toPos 出现 (toPos 由 AI 设置)
/// </summary>
public class HKSpell_5135 : HKSpell_5050 {

    public HKSpell_5135(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner) {
    }
}
