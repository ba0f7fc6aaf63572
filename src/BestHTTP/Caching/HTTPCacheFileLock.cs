/*
 * Maps each cache Uri to one lock object, created on its first Acquire, so code working on that
 * Uri can lock on the same object; every dictionary access is serialized through SyncRoot.
 */
using System;
using System.Collections.Generic;

namespace BestHTTP.Caching
{
    sealed class HTTPCacheFileLock
    {
        static Dictionary<Uri, object> FileLocks = new Dictionary<Uri, object>();

        static object SyncRoot = new object();

        internal static object Acquire(Uri uri)
        {
            object fileLock;

            lock (SyncRoot)
                if (!FileLocks.TryGetValue(uri, out fileLock))
                    FileLocks.Add(uri, fileLock = new object());

            return fileLock;
        }

        /// <summary>
        /// A later Acquire for the same Uri creates a fresh lock object.
        /// </summary>
        internal static void Remove(Uri uri)
        {
            lock (SyncRoot)
                if (FileLocks.ContainsKey(uri))
                    FileLocks.Remove(uri);                    
        }

        internal static void Clear()
        {
            lock (SyncRoot)
                FileLocks.Clear();
        }
    }
}
