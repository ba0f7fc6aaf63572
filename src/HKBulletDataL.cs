/*
 * A bullet subclass whose overridden hooks are all forwarded by name to a HKHotFixItem built from
 * a script name. Each hook passes its argument types and values, so the script's matching method
 * runs in place of HKBulletL's own logic. Only the constructor taking scriptName calls Init. An
 * instance made with the other constructor needs Init before any hook runs, because every hook
 * dereferences childFixItem.
 */
using UnityEngine;

public class HKBulletDataL : HKBulletL
{
    public HKHotFixItem childFixItem;//L#
    public HKBulletDataL(HKBulletData _data, HKSpellBaseDataL _bulletOwnerSpellDataL, HKSpriteL _owner = null)
        : base(_data, _bulletOwnerSpellDataL, _owner)
    {
    }
    public HKBulletDataL(HKBulletData _data, HKSpellBaseDataL _bulletOwnerSpellDataL, string scriptName, HKSpriteL _owner = null)
        : base(_data, _bulletOwnerSpellDataL, _owner)
    {
        Init(scriptName);//L# 对象初始化方法
        
    }

    /// <summary>
    /// Creates the item only once, so a later call with another name keeps the first script.
    /// </summary>
    public void Init(string scriptName)
    {
        if (childFixItem == null)
        {
            childFixItem = new HKHotFixItem(scriptName, typeof(HKBulletDataL),this);
        }
        
    }

    /// <summary>
    /// base.Execute is not called, so model loading and launching happen only if the script's
    /// Execute does them.
    /// </summary>
    public override void Execute(AttackParamsBullet _attackParamsBullet)
    {
        childFixItem.ExecuteMethodWithParams("Execute", new System.Type[] { typeof(AttackParamsBullet) }, new object[] { _attackParamsBullet });
        HKDebug.Log("L# HKBulletDataL Execute 被执行", "g", "HKDEBUG");
    }

    public override void BulletFlyUpdate()
    {
        childFixItem.ExecuteMethod("BulletFlyUpdate");
        HKDebug.Log("L# HKBulletDataL BulletFlyUpdate 被执行", "g", "HKDEBUG");
    }

    /// <summary>
    /// The target and its collider index are passed through as two typed arguments, in that order.
    /// </summary>
    public override void BulletCollider(HKSpriteL _targetSprite, int _targetIndex)
    {
        childFixItem.ExecuteMethodWithParams("BulletCollider", new System.Type[] { typeof(HKSpriteL), typeof(int) }, new object[] { _targetSprite, _targetIndex });
        HKDebug.Log("L# HKBulletDataL BulletCollider 被执行", "g", "HKDEBUG");
    }
    public override void BulletFlyEnd(GameObject _bulletObject)
    {
        childFixItem.ExecuteMethodWithParams("BulletFlyEnd", new System.Type[] { typeof(GameObject) }, new object[] { _bulletObject });
        HKDebug.Log("L# HKBulletDataL BulletCollider 被执行", "g", "HKDEBUG");
    }
}
