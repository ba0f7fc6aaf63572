/// <summary>
/// On attack start, moves the owner along its forward via HKToolsUtil.MoveByTime with 0.15 and 20,
/// logging when done; other overrides only call the base.
/// </summary>
public class HKSpell_5009 : HKSpellDataL {

    public HKSpell_5009(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner) {
    }

    public override void SpellStart() {
        base.SpellStart();
    }

    public override void AttackStartEvent() {
        HKToolsUtil.MoveByTime(owner.gameObject,0.15f,20f,owner.HKTransform.forward,true,() => {
            HKDebug.Log("攻击位移结束");
        });
    }

    public override void AttackKeyFrame() {
        base.AttackKeyFrame();
    }
}
