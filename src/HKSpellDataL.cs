/*
 * Routes each spell lifecycle override through ExecuteScript. ExecuteScript runs a same-named
 * method on the hotfix script item when that method exists, and otherwise runs the base-class
 * implementation. Only the constructor that takes scriptName creates childFixItem.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 角色技能逻辑类，HKSpellFactory 按技能id创建(特殊技能为 HKSpell_xxxx 子类)
/// 用 scriptName 构造时，技能流程方法转给L#脚本执行，脚本声明的 isBaseMethod/methodOrder 决定是否以及何时执行C#基类方法
/// </summary>
public class HKSpellDataL : HKSpellBaseDataL
{
    /// <summary>
    /// Stays null under the other two constructors, so every lifecycle call then goes straight to
    /// the base method.
    /// </summary>
    public HKHotFixItem childFixItem;//L#

    // L#需要的构造函数，不可删除
    public HKSpellDataL() { }

    public HKSpellDataL(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {
    }

    public HKSpellDataL(HKSpellDataBase _data, HKSpriteL _owner, string scriptName)
        : base(_data, _owner)
    {
        childFixItem = new HKHotFixItem(scriptName, typeof(HKSpellDataL), this);
    }

    public override void SpellStart()
    {
        ExecuteScript("SpellStart", base.SpellStart);
    }

    public override void AttackStartEvent()
    {
        ExecuteScript("AttackStartEvent", base.AttackStartEvent);
    }

    public override void AttackKeyFrame()
    {
        ExecuteScript("AttackKeyFrame", base.AttackKeyFrame);
    }

    public override void AttackEndEvent()
    {
        ExecuteScript("AttackEndEvent", base.AttackEndEvent);
    }

    public override void SpellUpdate()
    {
        ExecuteScript("SpellUpdate", base.SpellUpdate);
    }

    public override void SpellEnd()
    {
        ExecuteScript("SpellEnd", base.SpellEnd);
    }

    public override void CallInjuredFunction(HKAttackParams _attackParams)
    {
        // Passing the types and values lets ExecuteScript pick the script method's HKAttackParams
        // variant. The delegate captures _attackParams for the base call.
        ExecuteScript("CallInjuredFunction", delegate { base.CallInjuredFunction(_attackParams); }, new Type[] { typeof(HKAttackParams) }, new object[] { _attackParams });
    }

    /// <summary>
    /// 脚本没有该方法时执行C#方法
    /// </summary>
    private void ExecuteScript(string _methodName, Action _baseMethod, Type[] _types = null, object[] _params = null)
    {
        HKHotFixMethodItem methodItem = null;
        // With no script, or no entry for this name, only the base method runs.
        if (childFixItem == null || !childFixItem.methodList.TryGetValue(_methodName, out methodItem))
        {
            _baseMethod();
            return;
        }
        // With order After, the base runs before the script. With Befor, it runs after the script.
        // If isBaseMethod is false, the base method is skipped.
        if (methodItem.isBaseMethod && methodItem.methodOrder == HKHotfixMethodOrder.After)
        {
            _baseMethod();
        }
        // Of the callers shown, only CallInjuredFunction passes types.
        if (_types == null)
        {
            childFixItem.ExecuteMethod(_methodName);
        }
        else
        {
            childFixItem.ExecuteMethodWithParams(_methodName, _types, _params);
        }
        if (methodItem.isBaseMethod && methodItem.methodOrder == HKHotfixMethodOrder.Befor)
        {
            _baseMethod();
        }
    }
}
