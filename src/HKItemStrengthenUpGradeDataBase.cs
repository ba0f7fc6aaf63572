/// <summary>
/// 道具强化时，不同品阶的道具需要的强化经验值
/// </summary>
public class HKItemStrengthenUpGradeDataBase
{
    /// <summary>
    /// There is one row per item_grade and strengthen_grade pair, and the exp fields run from grade
    /// e up to grade s.
    /// </summary>
    public int item_grade;
    public int strengthen_grade;
    public int grade_e_exp;
    public int grade_d_exp;
    public int grade_c_exp;
    public int grade_b_exp;
    public int grade_a_exp;
    public int grade_s_exp;
}
