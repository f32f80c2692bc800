/*
 * Lazily creates a single shared instance of any class that has a public parameterless
 * constructor, on first access to Instance.
 */
using UnityEngine;

namespace BelviNia.TJIOS
{
    public class Singleton<T> where T : class ,new()
    {
        protected static T m_Instance;
        public static T Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new T();
                }
                return m_Instance;
            }
        }

        public static T GetInstance()
        {
            return Instance;
        }
    }

}
