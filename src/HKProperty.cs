/// <summary>
/// 角色属性
/// </summary>
public class HKProperty
{
    //属性编号
    public int propertyKey;
    //属性值
    public int int_value;
    /// <summary>
    /// Only one of the three value fields is expected to be nonzero, and strValue picks which one
    /// to show.
    /// </summary>
    public long long_value;
    public float float_value;
    public HKProperty()
    {

    }

    /// <summary>
    /// Checks int, then long, then float. For example, int 0 and long 5 give "5", while a float of
    /// 1.23456 gives "1.235" and 2.0 gives "2".
    /// </summary>
    public string strValue
    {
        get
        {
            if (int_value != 0)
            {
                return int_value + string.Empty;
            }
            else if (long_value != 0)
            {
                return long_value + string.Empty;
            }
            // When all three are zero this formats 0f, giving "0".
            return float_value.ToString("0.###");
        }
    }
}
