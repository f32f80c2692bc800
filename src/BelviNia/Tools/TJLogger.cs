using UnityEngine;

namespace BelviNia.Tools
{
    /// <summary>
    /// Base of the kit's tools and adapters: their log lines carry the class name.
    /// </summary>
    public class TJLogger
    {
        protected void TJLog(string msg)
        {
            Debug.Log("[" + GetType().Name + "] " + msg);
        }

        protected void TJLogError(string msg)
        {
            Debug.LogError("[" + GetType().Name + "] " + msg);
        }
    }
}
