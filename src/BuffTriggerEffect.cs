/*
 * Marks a pickup point for a buff and reacts when a character touches it. SetData stores the table
 * row and builds the path of the end effect. OnTriggerEnter takes the first live HKSpriteL that
 * enters and, in the hunt-kill mode, grants the buff through HKHuntKillManager. Dead then plays
 * the end effect and a sound and destroys the object, and isDead stops any later trigger from
 * acting.
 */
using UnityEngine;

/// <summary>
/// 每个buff掉落或者召唤出来的  
/// 可触发buff的特效
/// 挂在特效上的组件
/// </summary>
public class BuffTriggerEffect : MonoBehaviour
{

    public Table_LszcBuffOddsModel lszcBuffOaddsModel;
    public string deadEffect;


    public void SetData(Table_LszcBuffOddsModel _model)
    {
        lszcBuffOaddsModel = _model;
        // Because the prefix is always added, this path is never empty after SetData, so
        // PlayDeadEffct does not skip it.
        deadEffect = "FX/BUFF/" + _model.buff_model_end;

        // Clearing the guard here lets an object that has been given data again react to touches.
        isDead = false;
    }

    public bool isDead;
    void OnTriggerEnter(Collider _collision)
    {
        // Destroy takes effect only at the end of the frame, so this flag stops a second collider
        // from triggering in the same frame.
        if (isDead)
        {
            return;
        }

        HKSpriteL actor = _collision.gameObject.GetComponent<HKSpriteL>();

        if (actor == null || actor.IsDead())
            return;

        if (CommonTools.IsInHuntKillXueXing())
        {
            // The buff is granted only in this mode, keyed by id_group; in every mode the pickup
            // is still consumed by Dead below.
            HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().GetBuffShenfu(actor,lszcBuffOaddsModel.id_group);
        }

        Dead(actor);

    }

    public void Dead(HKSpriteL _spriteL)
    {
        PlayDeadEffct();
        isDead = true;
        HKAudio.Play("Sound_at_SceneTrap_JiTan_2", 1f);
        DestoryBuff();
    }

    /// <summary>
    /// 销毁buff
    /// </summary>
    public void DestoryBuff()
    {
        Destroy(this.gameObject);
    }

    public void PlayDeadEffct()
    {
        if (string.IsNullOrEmpty(deadEffect))
        {
            return;
        }
        HKEffectDataBase data = new HKEffectDataBase();
        data.path = deadEffect;
        data.effectBindPosType = EffectBindPosType.None;
        data.IsRelativelyCoordinate = true;
        HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(data, this.gameObject);
    }
    

}
