// Stand-in for Unity's raw JNI access (AndroidJNI, AndroidJNIHelper, jvalue). A raw object or class
// pointer is a handle to the bridge's AndroidJavaObject and a method id names the Java method, so a
// raw call is recorded like any other Java call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct jvalue
    {
        public IntPtr l;
    }

    public static class AndroidJNI
    {
        private static readonly List<object> handles = new List<object>();

        internal static IntPtr Handle(object o)
        {
            handles.Add(o);
            return new IntPtr(handles.Count);
        }

        internal static object Target(IntPtr handle)
        {
            return handles[(int)handle - 1];
        }

        public static IntPtr CallObjectMethod(IntPtr obj, IntPtr methodID, jvalue[] args)
        {
            ((AndroidJavaObject)Target(obj)).Record((string)Target(methodID), args.Select(a => Target(a.l)).ToArray());
            return IntPtr.Zero;
        }
    }

    public static class AndroidJNIHelper
    {
        public static IntPtr GetMethodID(IntPtr javaClass, string methodName, string signature)
        {
            return AndroidJNI.Handle(methodName);
        }

        public static jvalue[] CreateJNIArgArray(object[] args)
        {
            return args.Select(a => new jvalue { l = AndroidJNI.Handle(a) }).ToArray();
        }
    }
}
