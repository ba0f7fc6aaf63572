/*
 * This is a per-command-ID object pool. Borrow reuses the last returned object or asks the factory
 * for one, and records it as active. Return accepts only active objects, clears them and pushes
 * them back to idle.
 */
using System;
using System.Collections.Generic;

namespace HKNetCore
{
    /// <summary>一个命令ID的消息对象池：空闲的对象留着再借，借出的对象记下借用时间</summary>
    public class Pool : IComparable
    {
        /// <summary>本池的命令ID</summary>
        private readonly int cmdID;

        /// <summary>池中没有空闲对象时用它新建</summary>
        private readonly HKMessageBeanFactory factory;

        /// <summary>已归还、可再借出的对象</summary>
        private readonly Stack<IPooledObject> idleObjects = new Stack<IPooledObject>();

        /// <summary>已借出的对象和它们的借用记录</summary>
        private readonly Dictionary<IPooledObject, ActivePooledObjectTrace> activeObjects = new Dictionary<IPooledObject, ActivePooledObjectTrace>();

        public Pool(int cmdID, HKMessageBeanFactory factory)
        {
            this.cmdID = cmdID;
            this.factory = factory;
        }

        /// <summary>借出一个对象：有空闲的先用空闲的，否则由工厂新建</summary>
        public IPooledObject Borrow()
        {
            // Idle objects are reused last-in first-out. The factory is called only when the stack
            // is empty.
            IPooledObject pooledObject = idleObjects.Count > 0 ? idleObjects.Pop() : factory.CreateMessageBean(cmdID);
            ActivePooledObjectTrace trace = new ActivePooledObjectTrace();
            trace.Touch();
            // Indexer assignment replaces an existing trace for the same object instead of
            // throwing.
            activeObjects[pooledObject] = trace;
            return pooledObject;
        }

        /// <summary>归还对象：清掉数据后放回空闲栈；不是从本池借出的（或已归还过的）对象不收</summary>
        public void Return(IPooledObject pooledObject)
        {
            // Remove is false for objects never lent by this pool or already returned, so
            // removeData and Push run at most once per borrow.
            if (!activeObjects.Remove(pooledObject))
            {
                return;
            }
            pooledObject.removeData();
            idleObjects.Push(pooledObject);
        }

        /// <summary>按命令ID排序，HKObjectPool.ToString 用</summary>
        public int CompareTo(object other)
        {
            return cmdID.CompareTo(((Pool)other).cmdID);
        }

        public override string ToString()
        {
            return "cmdID:" + cmdID + " active:" + activeObjects.Count + " idle:" + idleObjects.Count;
        }
    }
}
