/// <summary>
/// 一个命名的动态属性：Key 为属性名，值按类型读写
/// </summary>
public interface IPropertyInterface
{
    string Key { get; }

    object Value { get; }

    void Set<T>(object _object);

    T Get<T>();
}
