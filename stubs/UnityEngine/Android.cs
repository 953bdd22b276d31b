// Stand-in for Unity's Android bridge: AndroidJavaObject calls reach the C# object that stands for
// the Java one, by method name; AndroidJavaProxy.Invoke calls the proxy's C# method of that name,
// as Unity does when Java calls a proxy.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal object _javaSide;

        protected AndroidJavaObject()
        {
        }

        /// <summary>
        /// The host's part: wraps the object that plays the Java side.
        /// </summary>
        public static AndroidJavaObject wrap(object javaSide)
        {
            return new AndroidJavaObject { _javaSide = javaSide };
        }

        public void Call(string methodName, params object[] args)
        {
            invoke(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return (T)invoke(methodName, args);
        }

        public T GetStatic<T>(string fieldName)
        {
            AndroidJavaClass.statics.TryGetValue(((AndroidJavaClass)this).className + "." + fieldName, out object value);
            return (T)value;
        }

        /// <summary>
        /// No JNI reference is held here, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }

        private object invoke(string methodName, object[] args)
        {
            MethodInfo method = _javaSide.GetType().GetMethods()
                .First(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            try
            {
                return method.Invoke(_javaSide, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        /// <summary>
        /// Static fields of the Java classes, by "class.field", filled by the device.
        /// </summary>
        public static Dictionary<string, object> statics = new Dictionary<string, object>();

        internal string className;

        public AndroidJavaClass(string className)
        {
            this.className = className;
        }
    }

    public class AndroidJavaProxy
    {
        public string javaInterface;

        public AndroidJavaProxy(string javaInterface)
        {
            this.javaInterface = javaInterface;
        }

        public virtual AndroidJavaObject Invoke(string methodName, object[] args)
        {
            GetType().GetMethods().First(m => m.Name == methodName && m.GetParameters().Length == args.Length).Invoke(this, args);
            return null;
        }
    }
}
