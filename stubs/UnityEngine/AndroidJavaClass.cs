// Stands in for UnityEngine.AndroidJavaClass: there is no Android here, so no class is found (GetRawClass is zero)
// and every call fails as a Java call to a missing class would.
using System;

namespace UnityEngine
{
    public class AndroidJavaClass : IDisposable
    {
        readonly string className;

        public AndroidJavaClass(string className)
        {
            this.className = className;
        }

        public IntPtr GetRawClass()
        {
            return IntPtr.Zero;
        }

        public void CallStatic(string methodName, params object[] args)
        {
            throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className + " (" + methodName + ")");
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className + " (" + methodName + ")");
        }

        public void Dispose()
        {
        }
    }

    public sealed class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message)
        {
        }
    }
}
