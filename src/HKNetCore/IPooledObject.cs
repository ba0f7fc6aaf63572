namespace HKNetCore
{
    /// <summary>可放进 HKObjectPool 的对象：按命令ID分池，归还时清掉数据以便再借出</summary>
    public interface IPooledObject
    {
        /// <summary>对象所属的命令ID，HKObjectPool 按它找到对应的池</summary>
        int getCommandID();

        /// <summary>归还入池时调用，清掉上次使用留下的数据</summary>
        void removeData();
    }
}
