// Stand-in for Unity's Android Java bridge (AndroidJavaObject, AndroidJavaClass, AndroidJavaProxy,
// AndroidJavaRunnable). The Java side (the ad, pay and analytics SDKs and the studio's glue) is not
// rebuilt: each call is recorded for the host to print, and a call that returns a value answers what
// the host or a test set for that class and method, else default. Where nothing was set for a Java
// object, a stand-in object named after the member that gave it is returned, so chains go on; an
// answer set for "<class>.<member>" (e.g. tj.sdk.AdUnion4399.Act.instance) reaches that object alone.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class JavaCall
    {
        public string Class, Method;
        public object[] Args;

        public override string ToString()
        {
            return Class + "." + Method + "(" + string.Join(", ", Args.Select(Show)) + ")";
        }

        private static string Show(object a)
        {
            switch (a)
            {
                case null: return "null";
                case string s: return s;
                case AndroidJavaProxy p: return "proxy " + p.javaInterface;
                case AndroidJavaObject o: return "object " + o.className;
                case AndroidJavaRunnable _: return "runnable";
                case Array arr: return "[" + string.Join(", ", arr.Cast<object>().Select(Show)) + "]";
                default: return Convert.ToString(a, CultureInfo.InvariantCulture);
            }
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        private static readonly Dictionary<(string, string), object> answers = new Dictionary<(string, string), object>();

        /// <summary>Every call made since the last TakeCalls, in order.</summary>
        private static List<JavaCall> calls = new List<JavaCall>();

        /// <summary>The runnables handed to Java and not run yet; RunHanded runs them, as Java does when its work is done.</summary>
        private static List<AndroidJavaRunnable> handed = new List<AndroidJavaRunnable>();

        internal readonly string className;
        private string origin;
        private object boxed;

        /// <summary>A C# value handed to Java, as Unity boxes it (a String for a string); toString gives it back.</summary>
        internal static AndroidJavaObject Box(object value)
        {
            return new AndroidJavaObject(value is string ? "java.lang.String" : "java.lang.Object", true) { boxed = value };
        }

        /// <summary>Host or test: what Call/CallStatic/Get/GetStatic of that class and member answer from now on.</summary>
        public static void Answer(string className, string method, object value)
        {
            answers[(className, method)] = value;
        }

        public static List<JavaCall> TakeCalls()
        {
            List<JavaCall> taken = calls;
            calls = new List<JavaCall>();
            return taken;
        }

        internal static void Reset()
        {
            answers.Clear();
            calls = new List<JavaCall>();
            handed = new List<AndroidJavaRunnable>();
        }

        public static void RunHanded()
        {
            List<AndroidJavaRunnable> run = handed;
            handed = new List<AndroidJavaRunnable>();
            foreach (AndroidJavaRunnable r in run)
            {
                try
                {
                    r();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            if (!(this is AndroidJavaClass)) Record("new", args);
        }

        private AndroidJavaObject(string className, bool quiet)
        {
            this.className = className;
        }

        internal void Record(string method, object[] args)
        {
            calls.Add(new JavaCall { Class = className, Method = method, Args = args ?? new object[0] });
            if (args != null) handed.AddRange(args.OfType<AndroidJavaRunnable>());
        }

        private T Reply<T>(string member)
        {
            if (boxed != null && member == "toString") return (T)(object)Convert.ToString(boxed, CultureInfo.InvariantCulture);
            if ((origin != null && answers.TryGetValue((origin, member), out object v)) || answers.TryGetValue((className, member), out v))
            {
                if (v is T t) return t;
                if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(Convert.ToString(v), true);
                return (T)Convert.ChangeType(v, typeof(T), CultureInfo.InvariantCulture);
            }
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(member, true) { origin = className + "." + member };
            return default;
        }

        public void Call(string methodName, params object[] args)
        {
            Record(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Record(methodName, args);
            return Reply<T>(methodName);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Record(methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Record(methodName, args);
            return Reply<T>(methodName);
        }

        public T Get<T>(string fieldName)
        {
            return Reply<T>(fieldName);
        }

        public T GetStatic<T>(string fieldName)
        {
            return Reply<T>(fieldName);
        }

        public void SetStatic<T>(string fieldName, T val)
        {
            Record(fieldName, new object[] { val });
        }

        public IntPtr GetRawObject()
        {
            return AndroidJNI.Handle(this);
        }

        public IntPtr GetRawClass()
        {
            return AndroidJNI.Handle(this);
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }

    /// <summary>A C# object that Java code calls back: Invoke runs the C# method of that name.</summary>
    public class AndroidJavaProxy
    {
        public readonly string javaInterface;

        public AndroidJavaProxy(string javaInterface)
        {
            this.javaInterface = javaInterface;
        }

        public virtual AndroidJavaObject Invoke(string methodName, object[] args)
        {
            var m = GetType().GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)
                .FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == (args?.Length ?? 0));
            object result = m?.Invoke(this, args);
            return result == null || result is AndroidJavaObject ? result as AndroidJavaObject : AndroidJavaObject.Box(result);
        }
    }
}
