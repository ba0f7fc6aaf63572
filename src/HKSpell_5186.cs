/// <summary>
/// 技能 5186: 工厂为它建的子类, 没有自己的逻辑, 按 HKSpellDataL 的默认流程释放
/// </summary>
public class HKSpell_5186 : HKSpellDataL {

    public HKSpell_5186(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner) {
    }
}
