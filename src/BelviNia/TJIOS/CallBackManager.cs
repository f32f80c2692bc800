/*
 * CallBackInfo holds Action lists keyed by any object, and Run invokes the list for one key.
 * CallBackManager keeps CallBackInfo objects in a static table under string keys, so they can be
 * passed around as text and fetched back later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BelviNia.TJIOS
{

    
    public class CallBackManager : Singleton<CallBackManager>
    {
            
        /// <summary>
        /// Static and shared by every caller, whatever CallBackManager instance is used.
        /// </summary>
        static Hashtable CallBacks = new Hashtable();
        public static string Set(CallBackInfo cbi)
        {
            // A null argument is stored as an empty CallBackInfo, so a key is always returned.
            if (cbi == null) cbi = new CallBackInfo();

            // The key is "id" plus the hash code, e.g. "id12345". Objects with the same hash code
            // map to one key, and the later one replaces the earlier.
            string key = "id" + cbi.GetHashCode();
             
            CallBacks[key] = cbi;
            
            return key;
        }

        /// <summary>
        /// Removes the entry by default, so a second Get with the same key returns a fresh empty
        /// CallBackInfo rather than null.
        /// </summary>
        public static CallBackInfo Get(string key,bool clear = true)
        {
            CallBackInfo returncbi = (CallBackInfo)CallBacks[key];
            if (clear)
            {
                CallBacks.Remove(key);
            }
            if (returncbi == null) returncbi = new CallBackInfo();
            return returncbi;
        }

    }
    public class CallBackInfo
    {
        Hashtable callbacks = new Hashtable();
         
        
        public void Set(object key,Action value)
        {
            callbacks[key] = value;
        }
        public Action Get(object key)
        {
            return (Action)callbacks[key];
        }
 
        public void Add(object key, Action value)
        {
            // Delegate.Combine with a null first argument returns just value, so Add also works on
            // a key that has nothing stored yet.
            Set(key, (Action)Delegate.Combine(Get(key), value));
        }
        public void Run(object key)
        {

            Action act = (Action)callbacks[key];
            
            // Keys with nothing stored do nothing.
            if (act != null) act();
        }
    }

}
