// Stand-in for UnityEngine.AndroidJavaClass / AndroidJavaObject (Unity's Java bridge): there is no Java here. Calls
// are recorded and answer default values; a call for a Java object answers a blank object, so chains go on.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        // Stand-in only: every call made through the bridge, as "Class.member".
        public static readonly List<string> Calls = new List<string>();

        readonly string className;

        internal AndroidJavaObject(string className) { this.className = className; }

        T Answer<T>(string member)
        {
            Calls.Add(className + "." + member);
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(className + "." + member);
            return default(T);
        }

        public T Call<T>(string methodName, params object[] args) { return Answer<T>(methodName); }
        public T Get<T>(string fieldName) { return Answer<T>(fieldName); }
        public T GetStatic<T>(string fieldName) { return Answer<T>(fieldName); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
