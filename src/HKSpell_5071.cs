/// <summary>
/// 技能 5071: 部下聚力, 被打断时 (HKSpell_3009 撒下符纸) 由 SpellStop 立即结束
/// </summary>
public class HKSpell_5071 : HKSpellDataL {

    public HKSpell_5071(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner) {
    }

    /// <summary>
    /// 结束聚力: 停掉特效和声音, 结束技能
    /// </summary>
    public void SpellStop() {
        StopAllFX();
        StopAllAduio();
        SpellEnd();
    }
}
