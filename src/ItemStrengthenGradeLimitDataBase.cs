/// <summary>
/// 道具在不同品阶下的强化等级限制
/// </summary>
public class ItemStrengthenGradeLimitDataBase
{
    /// <summary>
    /// Plain data row holding one strengthen level limit per grade letter from e to s, keyed by
    /// item_grade.
    /// </summary>
    public int item_grade;
    public int grade_e_limit;
    public int grade_d_limit;
    public int grade_c_limit;
    public int grade_b_limit;
    public int grade_a_limit;
    public int grade_s_limit;
}
