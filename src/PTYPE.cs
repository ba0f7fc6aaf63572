/// <summary>
/// 属性值类型(HKPropertyType.ValueType): 1 读 int_value, 2 读 long_value, 3 读 float_value
/// </summary>
public enum PTYPE
{
    INT = 1,
}
