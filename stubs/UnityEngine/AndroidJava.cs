// Stand-in for the Unity engine: AndroidJavaClass/AndroidJavaObject, the bridge to the Android device.
// The device is not here: the bridge is reached, every call is logged, and a call answers nothing
// (an empty string, or the type's default), as a device that knows no answer would.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        readonly string m_ClassName;

        public AndroidJavaObject(string className, params object[] args) { m_ClassName = className; }

        public T Call<T>(string methodName, params object[] args)
        {
            Debug.Log("Android call " + m_ClassName + "." + methodName + ": no device");
            return typeof(T) == typeof(string) ? (T)(object)string.Empty : default(T);
        }

        public T GetStatic<T>(string fieldName)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(m_ClassName + "." + fieldName);
            return default(T);
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
