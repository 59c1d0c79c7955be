// Stands in for Unity's JNI bridge (AndroidJavaObject, AndroidJavaClass, AndroidJavaProxy,
// AndroidJavaRunnable). There is no Java here: a Java class name resolves to the C# class of the
// same full name, and members are reached by reflection.
using System;
using System.Reflection;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject
    {
        // The C# object standing for the Java object; null for a class.
        internal object instance;

        // The C# class standing for the Java class.
        internal Type type;

        internal AndroidJavaObject(object instance, Type type)
        {
            this.instance = instance;
            this.type = type;
        }

        public void Call(string methodName, params object[] args)
        {
            Call<object>(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Result<T>(type.InvokeMember(methodName,
                BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DoNotWrapExceptions,
                null, instance, Unwrap(args)));
        }

        public void CallStatic(string methodName, params object[] args)
        {
            CallStatic<object>(methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Result<T>(type.InvokeMember(methodName,
                BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Static | BindingFlags.DoNotWrapExceptions,
                null, null, Unwrap(args)));
        }

        public T Get<T>(string fieldName)
        {
            return Result<T>(type.GetField(fieldName, BindingFlags.Public | BindingFlags.Instance).GetValue(instance));
        }

        public T GetStatic<T>(string fieldName)
        {
            return Result<T>(type.GetField(fieldName, BindingFlags.Public | BindingFlags.Static).GetValue(null));
        }

        // Java objects are handed over as the C# objects they wrap; proxies and runnables as they are.
        private static object[] Unwrap(object[] args)
        {
            object[] plain = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                AndroidJavaObject javaObject = args[i] as AndroidJavaObject;
                plain[i] = javaObject != null ? javaObject.instance : args[i];
            }
            return plain;
        }

        private static T Result<T>(object result)
        {
            if (typeof(T) == typeof(AndroidJavaObject) && result != null)
            {
                return (T)(object)new AndroidJavaObject(result, result.GetType());
            }
            return (T)result;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(null, FindClass(className))
        {
        }

        private static Type FindClass(string className)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(className);
                if (type != null)
                {
                    return type;
                }
            }
            throw new Exception("java.lang.ClassNotFoundException: " + className);
        }
    }

    public class AndroidJavaProxy
    {
        // The Java interface is not checked here; the Java side calls Invoke by method name.
        public AndroidJavaProxy(string javaInterface)
        {
        }

        public virtual AndroidJavaObject Invoke(string methodName, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(methodName,
                BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            ParameterInfo[] parameters = method.GetParameters();
            object[] csArgs = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                csArgs[i] = args[i];
                if (parameters[i].ParameterType == typeof(AndroidJavaObject) && args[i] != null)
                {
                    csArgs[i] = new AndroidJavaObject(args[i], args[i].GetType());
                }
            }
            object result = method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, csArgs, null);
            return result == null ? null : new AndroidJavaObject(result, result.GetType());
        }
    }
}
