using System.Collections.Generic;

/// <summary>
/// 嘿咻祭祀 (怪物 1292 / 1435, AI: HKAi_Monster_4006, 动作: HKActionAR_4006) 三阶段变身:
/// 特写时先 SetNewSkill 记下变身后的技能, 再 ShapeChange 播放变身动作;
/// 变身动作里的 "ShapeChange" 事件调 ResetActionAndSpell, 打断旧技能并换上新技能.
/// </summary>
public class HKMonster_4006 : HKSpriteMonsterL
{
    /// <summary>
    /// 三阶段技能 id, 为空: 空时变身后沿用原有技能
    /// </summary>
    private static readonly int[] lv3SpellIds = { };

    /// <summary>
    /// 变身事件时要换上的技能
    /// </summary>
    private List<int> newSpellIds = new List<int>();

    public void SetNewSkill()
    {
        newSpellIds.Clear();
        newSpellIds.AddRange(lv3SpellIds);
    }

    public void ShapeChange()
    {
        ActionPlayAction.PlayActionByName(HKAnimationDefine.HKAnimatorNames.SHAPE_CHANGE);
    }

    /// <summary>
    /// 新技能装在原有技能之上 (同一动作的旧技能被替换), 变身后 AI 还要用瞬移技能 5011 回中心
    /// </summary>
    public void ResetActionAndSpell()
    {
        if (CurrentSpellDataL != null)
        {
            CurrentSpellDataL.StopAllFX();
            CurrentSpellDataL.StopAllAduio();
            CurrentSpellDataL = null;
        }
        foreach (int spellId in newSpellIds)
        {
            LearnAndInstallByid(spellId, 1);
        }
        newSpellIds.Clear();
    }
}
