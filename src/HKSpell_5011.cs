/*
 * Sinks the owner out of sight and brings it back up at toPos. SpellStart adds Banlock, turns off
 * the CharacterController and, for a monster, its behavior, then lowers the owner 10 units after
 * 0.8 s. After 2 or 3 s, it places the owner 0.2 above toPos, re-enables the controller and
 * behavior, plays the dundi_out action and effect, and removes Banlock.
 */
using UnityEngine;

public class HKSpell_5011 : HKSpellDataL {

    /// <summary>
    /// Destination of the move; left at its default, the owner reappears at (0, 0.2, 0).
    /// </summary>
    public Vector3 toPos = Vector3.zero;
    public HKSpell_5011(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner) {
    }

    public override void SpellStart() {
        base.SpellStart();
        //将人物状态改为无敌
        owner.AddDisableAction(HKSpriteStateDisableActionDefine.Banlock);
        //将人物设置为不可移动状态
        
        owner.GetComponent<CharacterController>().enabled = false;

        HKSpriteMonsterL _mon = owner as HKSpriteMonsterL;
        if (_mon != null) {
            _mon.Behavior.Enable = false;

        }
        //朝下移动离开场景
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(0.8f, () => {
            
            owner.HKTransform.position = owner.HKTransform.position + new Vector3(0,-10f,0f);
            
        });

        // Unity's int Random.Range excludes the upper bound, so the delay is 2 or 3 seconds,
        // always after the 0.8 s sink.
        int _delayTime = Random.Range(2, 4);

        //将人物传送到怪物处
        vp_Timer.In(_delayTime,() => {
            //传送主角位置
            owner.HKTransform.position = new Vector3(toPos.x,toPos.y + 0.2f,toPos.z);

            //将人物状态改为恢复状态
            owner.GetComponent<CharacterController>().enabled = true;
            //播放效果
            owner.ActionPlayAction.PlayActionByName("STATE_OTHER.dundi_out",0.0f);

            HKEffectDataBase _effectDataBase = new HKEffectDataBase();
            _effectDataBase.path = "FX/CH/CH_M004/FX_CH_M004_Skill01_Dundi_Out";
            _effectDataBase.IsRelativelyCoordinate = true;
            _effectDataBase.relativelybindLocalAngle = true;
            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(_effectDataBase, owner.gameObject);
            
            HKSpriteMonsterL _monster = owner as HKSpriteMonsterL;
            if (_monster != null) {
                _monster.Behavior.Enable = true;
            }
            //将人物状态改为非禁语状态
            owner.RemoveDisableAction(HKSpriteStateDisableActionDefine.Banlock);
        },null);

    }

    public override void AttackKeyFrame() {
    }
}
