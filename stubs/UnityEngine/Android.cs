// Stand-in for Unity's AndroidJavaClass/AndroidJavaObject: the device answers only the installed-packages query from Engine.InstalledPackages.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        readonly string kind;
        readonly string package;

        internal AndroidJavaObject(string kind, string package)
        {
            this.kind = kind;
            this.package = package;
        }

        public T Call<T>(string methodName, params object[] args)
        {
            object result = null;
            if (kind == "activity" && methodName == "getPackageManager")
            {
                result = new AndroidJavaObject("packageManager", null);
            }
            else if (kind == "packageManager" && methodName == "getInstalledPackages")
            {
                result = new AndroidJavaObject("list", null);
            }
            else if (kind == "list" && methodName == "size")
            {
                result = Engine.InstalledPackages.Count;
            }
            else if (kind == "list" && methodName == "get")
            {
                result = new AndroidJavaObject("packageInfo", Engine.InstalledPackages[(int)args[0]]);
            }
            else
            {
                // Any other call throws a plain Exception whose message only names
                // AndroidJavaException, not Unity's AndroidJavaException type, so a catch for that
                // type will not take it.
                throw new Exception("AndroidJavaException: java.lang.NoSuchMethodError: " + methodName);
            }
            return (T)result;
        }

        public T Get<T>(string fieldName)
        {
            if (kind == "packageInfo" && fieldName == "packageName")
            {
                return (T)(object)package;
            }
            throw new Exception("AndroidJavaException: java.lang.NoSuchFieldError: " + fieldName);
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly string className;

        public AndroidJavaClass(string className) : base("class", null)
        {
            this.className = className;
        }

        public T GetStatic<T>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
            {
                return (T)(object)new AndroidJavaObject("activity", null);
            }
            throw new Exception("AndroidJavaException: java.lang.NoSuchFieldError: " + fieldName);
        }
    }
}
