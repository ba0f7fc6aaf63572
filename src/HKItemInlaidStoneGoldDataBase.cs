/// <summary>
/// 宝石等级对应对应的镶嵌孔的类型和数量
/// </summary>
public class HKItemInlaidStoneGoldDataBase
{
    /// <summary>
    /// Plain data row with public fields only. It has no methods, so all lookups happen in the code
    /// that reads it.
    /// </summary>
    public int stone_grade;
    public int hole1;
    public int hole2;
    public int hole3;
    public int hole4;
    public int hole5;
    public int hole6;
    public int hole7;
    public int hole8;
}
