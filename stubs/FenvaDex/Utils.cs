// Stands in for the publisher SDK's utility classes that src/FenvaDex uses: Singeton<T>, Log and
// ReflectionHelper.
using System;
using System.Reflection;
using UnityEngine;

namespace FenvaDex.Union
{
    public class Singeton<T> where T : class, new()
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new T();
                }
                return instance;
            }
        }
    }

    public static class Log
    {
        public static void D(string message)
        {
            Debug.Log(message);
        }
    }

    public static class ReflectionHelper
    {
        public static object InvokeStaticMethod(string typeName, string methodName, BindingFlags flags, object[] args)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(typeName);
                if (type != null)
                {
                    return type.GetMethod(methodName, flags | BindingFlags.Static).Invoke(null, args);
                }
            }
            return null;
        }
    }
}
