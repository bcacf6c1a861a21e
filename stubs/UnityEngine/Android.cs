// Stand-in of the Unity engine's Android bridge, in place of the phone: an object records the calls made on it,
// a class's static fields read as their own names, and startActivity prints the intent it is handed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        private readonly string className;
        private readonly List<string> calls = new List<string>();

        public AndroidJavaObject(string className) => this.className = className;

        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return (T)(object)this;
        }

        public void Call(string methodName, params object[] args)
        {
            calls.Add(methodName + "(" + string.Join(", ", args) + ")");
            if (methodName == "startActivity")
                Console.WriteLine(className + " startActivity " + string.Join(" ", ((AndroidJavaObject)args[0]).calls));
        }

        public T GetStatic<T>(string fieldName) => (T)(typeof(T) == typeof(string) ? fieldName : (object)new AndroidJavaObject(fieldName));
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
