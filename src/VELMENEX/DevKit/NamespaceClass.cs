/*
 * Indexes the types of this class's own assembly by namespace, filing types without one under
 * "global"; Get builds the index on first use.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace VELMENEX.DevKit
{
    public class NamespaceClass
    {
        static Dictionary<string, List<Type>> Dic;

        public static void Refresh()
        {
            Dic = new Dictionary<string, List<Type>>();
            foreach (Type item in Assembly.GetExecutingAssembly().GetTypes())
            {
                string ns = item.Namespace;
                if (string.IsNullOrEmpty(ns)) ns = "global";
                if (!Dic.ContainsKey(ns)) Dic[ns] = new List<Type>();
                Dic[ns].Add(item);
            }
        }

        public static List<Type> Get(string ns)
        {
            if (Dic == null) Refresh();
            // A new list is returned each time, so callers can change it without touching the
            // cache; an unknown namespace gives an empty list.
            List<Type> all = new List<Type>();
            if(Dic.ContainsKey(ns))
            {
                foreach (var item in Dic[ns]) all.Add(item);
            }
            return all;
        }
    }
}
