/// <summary>
/// 子弹 5100: 技能为它建的子类, 没有自己的逻辑, 按 HKBulletL 的默认流程飞行 (子弹工厂对这个 id 也给 HKBulletL)
/// </summary>
public class HKBulletL_5100 : HKBulletL
{

    public HKBulletL_5100(HKBulletData _data, HKSpellBaseDataL _bulletOwnerSpellDataL, HKSpriteL _owner = null) : base(_data, _bulletOwnerSpellDataL, _owner)
    {
    }
}
