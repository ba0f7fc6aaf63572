/// <summary>
/// 技能 5130: 工厂为它建的子类, 没有自己的逻辑, 按 HKSpellDataL 的默认流程释放
/// </summary>
public class HKSpell_5130 : HKSpellDataL {

    public HKSpell_5130(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner) {
    }
}
