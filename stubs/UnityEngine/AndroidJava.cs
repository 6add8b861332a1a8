// Stand-in for the Unity engine: AndroidJavaClass/AndroidJavaObject. There is no Java VM off
// Android, so making one fails with an exception, as the JNI bridge does off-device.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { throw NoJava(className); }
        internal AndroidJavaObject() { }

        internal static Exception NoJava(string className) { return new Exception("JNI: no Java VM off Android (" + className + ")"); }

        public T Call<T>(string methodName, params object[] args) { throw NoJava(methodName); }
        public T GetStatic<T>(string fieldName) { throw NoJava(fieldName); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { throw NoJava(className); }
    }
}
