namespace Com.Zallatia.Pool
{
    /// <summary>
    /// 对象池的接口，由 BaseObjectPool 与 HKGameObjectPool 实现
    /// </summary>
    public interface IObjectPool<T>
    {
    }
}
