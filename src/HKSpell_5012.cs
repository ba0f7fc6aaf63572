/// <summary>
/// Cancels its timer handle when the attack ends; its other overrides only defer to the base class.
/// </summary>
public class HKSpell_5012 : HKSpellDataL {

    private readonly vp_Timer.Handle timer = new vp_Timer.Handle();

    public HKSpell_5012(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner) {
    }

    public override void AttackKeyFrame() {
        base.AttackKeyFrame();
        
    }

    public override void AttackEndEvent() {
        base.AttackEndEvent();
        timer.Cancel();
    }

    public override void SpellEnd() {
        base.SpellEnd();
    }
}
