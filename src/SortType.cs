/// <summary>
/// 物品排序方式，见 HKItemDataL.CompareTo
/// </summary>
public enum SortType
{
    capacity,           //按战力排序
    CapacityMaxToMin,   //其他排序（按等级）
}
