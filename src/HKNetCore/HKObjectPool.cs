/*
 * Keeps one Pool per command ID and lends message objects from it. A Pool is created with the
 * shared factory the first time its ID is borrowed. Borrow and Return lock on this instance so
 * threads can share the dictionary. Return finds the Pool by the object's own command ID.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace HKNetCore
{
    /// <summary>网络数据包的对象池</summary>
    public class HKObjectPool 
    {
        /// <summary>指定命令ID代表的对象池</summary>
        private IDictionary<int, Pool> keyedPool;

        /// <summary>构造体有消息对象工厂</summary>
        private HKMessageBeanFactory factory;

        /// <summary>构造函数指定工厂</summary>
        public HKObjectPool(HKMessageBeanFactory factory)
        {
            this.factory = factory;
            keyedPool = new Dictionary<int, Pool>();
        }

        /// <summary>借出一个指定命令ID所代表的消息体/// </summary><param name="cmdID">消息体命令ID</param>/// <returns>成功则返回消息，不成功则返回空</returns>
        public IPooledObject Borrow(int cmdID)
        {
            lock (this)
            {
                Pool pool = null;
                
                if (keyedPool.ContainsKey(cmdID))
                {
                    pool = keyedPool[cmdID];
                }
                else
                {
                    pool = new Pool(cmdID, factory);
                    keyedPool.Add(cmdID, pool);
                }

                return pool.Borrow();
            }
        }

        /// <summary>归还这个对象到对象池</summary>
        public void Return(IPooledObject obj)
        {
            if (obj == null)
            {
                return;
            }

            lock (this)
            {
                // An ID that was never borrowed has no entry here, so the indexer throws
                // KeyNotFoundException.
                Pool pool = keyedPool[obj.getCommandID()];
                pool.Return(obj);
            }
        }

        /// <summary>对象池的输出信息，调试用</summary>
        public override string ToString()
        {
            // Runs without the lock and writes each Pool's text on its own line, in the order
            // given by Pool's comparison.
            StringWriter writer = new StringWriter();
            List<Pool> list = new List<Pool>();
            list.AddRange(keyedPool.Values);
            list.Sort();

            foreach (Pool pool in list)
            {
                writer.WriteLine(pool.ToString());
            }

            return writer.ToString();
        }

    }
}
