/*
 * Exception type that carries only a message, which it passes straight to the base Exception.
 */
using System;

namespace Com.Zallatia.Pool
{
    public class ObjectPoolExeception : Exception
    {
        public ObjectPoolExeception( string msg)
            : base(msg) { }
    }
}
