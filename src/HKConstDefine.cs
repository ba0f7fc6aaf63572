/// <summary>
/// 常量定义
/// </summary>
public class HKConstDefine
{
    /// <summary>
    /// 层名 (LayerMask.NameToLayer / HKCameraManager.GetCameraByLayer)
    /// </summary>
    public class LayerDefine
    {
        public const string UI = "UI";
        public const string HKSpriteLayer = "HKSpriteLayer";
    }
}
