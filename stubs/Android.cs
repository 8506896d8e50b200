// Stand-in for Unity's Android classes (AndroidJavaClass, AndroidJavaObject): a device with no packages
// installed. The current activity's PackageManager lists no installed packages (size 0); any other call gives
// the default value.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        readonly string className;
        readonly List<AndroidJavaObject> items;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }
        AndroidJavaObject(List<AndroidJavaObject> items, string className) { this.className = className; this.items = items; }

        public T Call<T>(string methodName, params object[] args)
        {
            object r = null;
            switch (methodName)
            {
                case "getPackageManager": r = new AndroidJavaObject(null, "android.content.pm.PackageManager"); break;
                case "getInstalledPackages":
                case "getInstalledApplications": r = new AndroidJavaObject(new List<AndroidJavaObject>(), "java.util.List"); break;
                case "size": r = items?.Count ?? 0; break;
                case "get": r = items != null ? items[Convert.ToInt32(args[0])] : null; break;
            }
            return r is T t ? t : default(T);
        }
        public void Call(string methodName, params object[] args) { }
        public T Get<T>(string fieldName) { return default(T); }
        public T GetStatic<T>(string fieldName)
        {
            object r = fieldName == "currentActivity" ? new AndroidJavaObject(null, "android.app.Activity") : null;
            return r is T t ? t : default(T);
        }
        public T CallStatic<T>(string methodName, params object[] args) { return default(T); }
        public void Dispose() { }
        public override string ToString() { return className; }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
