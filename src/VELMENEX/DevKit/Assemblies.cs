/*
 * Finds a loaded assembly by simple name: scans the current AppDomain in load order and returns
 * the first exact, case-sensitive match, or null.
 */
using System.Reflection;

namespace VELMENEX.DevKit
{
    public class Assemblies
    {
        public static Assembly Get(string name)
        {
            Assembly[] assemblies = System.AppDomain.CurrentDomain.GetAssemblies();
            foreach (Assembly item in assemblies)
            {
                var an = item.GetName();
                if(an != null && an.Name == name)
                {
                    return item;
                }
            }
            return null;
        }
    }
}
