/*
 * Makes OnInit run once per component: DoInit calls it only on its first call.
 */
using UnityEngine;

namespace VELMENEX.DevKit
{
    public class KitBehaviour : MonoBehaviour
    {
        bool isInit = false;
        public void DoInit()
        {
            if (!isInit)
            {
                isInit = true;
                OnInit();
            }
        }

        public virtual void OnInit() { }
    }
}
