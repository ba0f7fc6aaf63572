/// <summary>
/// 子弹工厂类
/// </summary>
public class HKBulletFactory : HKSingletonMonoBehaviour<HKBulletFactory>
{
    /// <summary>
    /// 根据子弹id生成对应子弹类, 没有专门子类的子弹用 HKBulletL
    /// </summary>
    /// <param name="_data">子弹数据</param>
    /// <param name="_spellL">发出子弹的技能</param>
    /// <param name="_owner">子弹的主人</param>
    public HKBulletL CreateBullet(HKBulletData _data, HKSpellBaseDataL _spellL, HKSpriteL _owner)
    {
        // Null data yields a null bullet, so callers must check the result.
        if (_data == null)
        {
            return null;
        }
        // Only ids 5211 and 5212 get their own subclasses here; every other id becomes a plain
        // HKBulletL.
        switch (_data.id)
        {
            case 5211:
                return new HKBulletL_5211(_data, _spellL, _owner);
            case 5212:
                return new HKBulletL_5212(_data, _spellL, _owner);
            default:
                return new HKBulletL(_data, _spellL, _owner);
        }
    }
}
