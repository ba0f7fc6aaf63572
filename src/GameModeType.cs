/// <summary>
/// 地图加载模式, 即 HKMapLoad.mapLoad 的 level(HKMapLoad.level1/2/3: 单个地图 / 单个地图+其他材质 / 多个地图拼凑一个复杂地图)
/// </summary>
public static class GameModeType
{
    /// <summary>
    /// 副本地图: 多个地图拼凑一个复杂地图(HKMapLoad.level3), 依次加载 level1..level3 的地图包
    /// </summary>
    public const int FBGameMode = 3;
}
