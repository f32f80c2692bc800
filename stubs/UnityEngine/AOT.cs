// Stand-in for Unity's AOT.MonoPInvokeCallbackAttribute: it marks a static method that native code
// calls back through a delegate, so that the AOT compiler keeps a native entry for it. A marker only.
using System;

namespace AOT
{
    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
        }
    }
}
