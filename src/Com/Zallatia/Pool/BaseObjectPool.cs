/*
 * Keeps reusable objects of one class. Take hands out an idle object, woken by the factory, or
 * else a newly created active one, and Restore gives it back. Idle objects sit on a stack, so the
 * most recently restored one is taken first. Taken objects are held in a set that serves
 * ActiveNum. The pool decides which object is used and when; the factory does all creating,
 * waking, sleeping and destroying.
 */
using System.Collections.Generic;

namespace Com.Zallatia.Pool
{
    /// <summary>
    /// 通用对象池：对象由工厂创建；放回时空闲对象已达 maxNumber 个则直接销毁，否则失活留着再用
    /// </summary>
    public class BaseObjectPool<T> : IObjectPool<T> where T : class
    {
        private readonly IObjectFactory<T> factory;

        /// <summary>最多保留的空闲对象数</summary>
        private readonly int maxNumber;

        private readonly Stack<T> idleObjects = new Stack<T>();

        private readonly HashSet<T> activeObjects = new HashSet<T>();

        public BaseObjectPool(IObjectFactory<T> factory, int maxNumber)
        {
            if (factory == null)
            {
                throw new ObjectPoolExeception("对象池没有工厂");
            }
            this.factory = factory;
            this.maxNumber = maxNumber;
        }

        /// <summary>有空闲对象则激活后取出，否则新建一个激活的对象</summary>
        public T Take()
        {
            T t;
            if (idleObjects.Count > 0)
            {
                t = idleObjects.Pop();
                factory.ActivateObject(t);
            }
            else
            {
                t = factory.CreateObject(true);
            }
            activeObjects.Add(t);
            return t;
        }

        public void Restore(T t)
        {
            // A null, or an object already idle, is ignored, so restoring one object twice does
            // not push it twice.
            if (t == null || idleObjects.Contains(t))
            {
                return;
            }
            activeObjects.Remove(t);
            // Example: with maxNumber 2 and two idle objects, a third restored object is
            // destroyed. With maxNumber 0, every restored object is destroyed.
            if (idleObjects.Count >= maxNumber)
            {
                factory.DestroyObject(t);
                return;
            }
            factory.UnActivateObject(t);
            idleObjects.Push(t);
        }

        /// <summary>预先创建一个失活的空闲对象</summary>
        public T AddObject()
        {
            // AddObject does not check maxNumber, so pre-filling can leave more idle objects than
            // Restore would keep.
            T t = factory.CreateObject(false);
            idleObjects.Push(t);
            return t;
        }

        public int IdleNum()
        {
            return idleObjects.Count;
        }

        public int ActiveNum()
        {
            return activeObjects.Count;
        }

        /// <summary>销毁所有空闲对象，不再记录已取出的对象</summary>
        public void Clear()
        {
            while (idleObjects.Count > 0)
            {
                factory.DestroyObject(idleObjects.Pop());
            }
            activeObjects.Clear();
        }
    }
}
