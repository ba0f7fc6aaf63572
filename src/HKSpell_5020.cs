/// <summary>
/// After the base injury call, moves a target that can be injured over 0.3 s along the owner's
/// backward direction, keeping the global joystick flag off until the move completes.
/// </summary>
public class HKSpell_5020 : HKSpellDataL {

    public HKSpell_5020(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner) {
    }

    public override void AttackKeyFrame() {
        base.AttackKeyFrame();
    }

    public override void CallInjuredFunction(HKAttackParams _attackParams) {
        base.CallInjuredFunction(_attackParams);
        //将角色拉过来
        HKDebug.Log("将角色勾过来");
        if (_attackParams.target != null && _attackParams.target.IsDisableInjured() == false) {
            //关闭手柄

            HKJoystickListener.joystickEnable = false;
            HKToolsUtil.MoveByTime(_attackParams.target.gameObject, 0.3f, 20f,
                -owner.transform.forward, true, () => {
                    //打开手柄

                    HKJoystickListener.joystickEnable = true;
                });
        }
    }
}
