namespace Com.Zallatia.Pool
{
    /// <summary>
    /// 对象池：Take 取出一个可用对象，Restore 放回，AddObject 预先创建一个空闲对象
    /// </summary>
    public interface IObjectPool<T>
    {
        T Take();

        void Restore(T t);

        T AddObject();

        int IdleNum();

        int ActiveNum();

        void Clear();
    }
}
