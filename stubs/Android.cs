// Stand-in for Unity's Android bridge and the Java plugins behind it (not the device): each call
// is printed and kept in Calls; only GetSDKVer answers, with the version the host has set.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public static List<string> Calls = new List<string>();
        public static int sdkVersion;
        string m_name;

        public AndroidJavaObject(string className)
        {
            m_name = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Record(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Answer<T>(methodName, args);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Record(methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Answer<T>(methodName, args);
        }

        public T GetStatic<T>(string fieldName)
        {
            return Answer<T>(fieldName);
        }

        // An object answer is a new stand-in object named after the member.
        T Answer<T>(string member, params object[] args)
        {
            Record(member, args);
            if (typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject(member);
            if (member == "GetSDKVer")
                return (T)(object)sdkVersion;
            return default(T);
        }

        public override string ToString()
        {
            return m_name;
        }

        void Record(string member, params object[] args)
        {
            string call = string.Format("{0}.{1}({2})", m_name, member, string.Join(", ", args));
            Console.WriteLine("Java: " + call.Replace("\n", "\\n"));
            Calls.Add(call);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
