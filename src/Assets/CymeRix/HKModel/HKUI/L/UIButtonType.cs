/*
 * Kinds of touch a button reacts to: tap, press, double tap and drag.
 */
namespace Assets.CymeRix.HKModel.HKUI.L
{
    /// <summary>
    /// 按钮的操作事件类型
    /// </summary>
    public enum UIButtonType
    {
        单击,
        按压,
        双击,
        拖拽,
    }
}
