using System;

namespace BestHTTP.Caching
{
    /// <summary>
    /// Parameters for the HTTPCacheService' BeginMaintainence function.
    /// </summary>
    public sealed class HTTPCacheMaintananceParams
    {
        /// <summary>
        /// All cached entity that older than this pararmeter, will be deleted.
        /// </summary>
        public TimeSpan DeleteOlder { get; private set; }

        /// <summary>
        /// If the complete cache size is greater than this paramter, the cache will try to free up space until it reach the desired 0.90% of this size or there's no more entry to delete.
        /// </summary>
        public ulong MaxCacheSize { get; private set; }

        /// <summary>
        /// The cache maintanance parameters. The two parameters are applied one after the other.
        /// </summary>
        /// <param name="deleteOlder">This parameter lets you delete big amount of data from the cache at one time. TimeSpan.Zero means that it will be ignored.</param>
        /// <param name="maxCacheSize">This parameter helps to clear up some space if the cache is already reached a max defined size. 0 means that it will be ignored.</param>
        public HTTPCacheMaintananceParams(TimeSpan deleteOlder, ulong maxCacheSize) 
        {
                // Both values are stored with no range check, so negative spans are accepted.
                // Setters are private, so an instance cannot change after construction; create a
                // new one to use other limits. Zero in either value is stored as is, and the
                // documented meaning of zero is to skip that step.
                this.DeleteOlder = deleteOlder;
                this.MaxCacheSize = maxCacheSize;
        }
    }
}
