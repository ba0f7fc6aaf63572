/*
 * BaseObjectPool passes true to CreateObject from Take and false from AddObject.
 */
namespace Com.Zallatia.Pool
{
    /// <summary>
    /// 对象池使用的工厂：创建、销毁池中对象，以及取出时激活、放回时失活
    /// </summary>
    public interface IObjectFactory<T>
    {
        T CreateObject(bool doActive);

        void DestroyObject(T t);

        void ActivateObject(T t);

        void UnActivateObject(T t);
    }
}
