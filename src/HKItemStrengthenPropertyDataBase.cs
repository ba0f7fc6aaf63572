/// <summary>
/// 装备每个强化等级对应的属性增加值
/// </summary>
public class HKItemStrengthenPropertyDataBase
{
    /// <summary>
    /// item_position, item_level and strengthen_grade identify the row. Each grade letter from e to
    /// s then has a property id and a value.
    /// </summary>
    public int item_position;
    public int item_level;
    public int strengthen_grade;
    public int e_property;
    public int e_value;
    public int d_property;
    public int d_value;
    public int c_property;
    public int c_value;
    public int b_property;
    public int b_value;
    public int a_property;
    public int a_value;
    public int s_property;
    public int s_value;
    /// <summary>
    /// 根据道具的等级拿到对应的属性
    /// </summary>
    /// <returns></returns>
    public int[] getGradeValue(HKItemDataBase itemDatabase)
    {
        // Maps item grades 1 to 6 onto the e, d, c, b, a and s pairs; grade 4, for example,
        // returns {b_property, b_value}. Each call allocates a new two-element array. Any other
        // grade returns null, which callers must check for.
        switch (itemDatabase.grade)
        {
            case 1:
                {
                    return new int[2] { e_property, e_value };
                        } 
            case 2:
                {
                    return new int[2] { d_property, d_value };
                        } 
            case 3:
                {
                    return new int[2] { c_property, c_value };
                        } 
            case 4:
                {
                    return new int[2] { b_property, b_value };
                        } 
            case 5:
                {
                    return new int[2] { a_property, a_value };
                        } 
            case 6:
                {
                    return new int[2] { s_property, s_value };
                        } 
        }
        return null;
    }
}
