/// <summary>
/// 一个命名的动态属性，由 HKBaseProperty 实现
/// </summary>
public interface IPropertyInterface
{
}
