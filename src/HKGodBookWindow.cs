/*
 * Window holding a collect button field and a state enum, whose OnOpen and OnClose only pass
 * through to the base window behavior.
 */
using UnityEngine;

public class HKGodBookWindow : HKUIWindowBase
{
    public UIButton ShouJiButton;

    public override void OnOpen()
    {
		base.OnOpen();
    }

    public override void OnClose()
    {
        base.OnClose();
    }
    public void SetShouJiButton()
    {
       
    }
    public enum MyState
    {
        /// <summary>
        /// 无状态
        /// </summary>
        Normal,
        /// <summary>
        /// 正在升级
        /// </summary>
        Upgradeing,
        /// <summary>
        /// 申请升级
        /// </summary>
        ApplyUpgrade,

    }

    public void ShouJiOnClick()
    {
        
    }
}
