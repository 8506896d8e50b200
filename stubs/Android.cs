// Stand-in for Unity's Android classes (AndroidJavaClass, AndroidJavaObject): a device with no packages
// installed. The current activity's PackageManager lists no installed packages (size 0); any other call gives
// the default value.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args) { }

        // Every list (getInstalledPackages) is empty: size is 0; any other call gives another object.
        public T Call<T>(string methodName, params object[] args)
        {
            object r = methodName == "size" ? 0 : new AndroidJavaObject(null);
            return r is T t ? t : default(T);
        }
        public T Get<T>(string fieldName) { return default(T); }
        public T GetStatic<T>(string fieldName) { return Call<T>(fieldName); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
