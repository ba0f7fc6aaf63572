// Stand-in for Unity's engine: AndroidJavaObject (written from its callers in src/). There is no Android device here:
// calls do nothing and return default values; a Java object asked for is a blank one.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args)
        {
        }

        public void Call(string methodName, params object[] args)
        {
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Default<T>();
        }

        public T GetStatic<T>(string fieldName)
        {
            return Default<T>();
        }

        public void Dispose()
        {
        }

        private static T Default<T>()
        {
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject("java.lang.Object") : default(T);
        }
    }
}
