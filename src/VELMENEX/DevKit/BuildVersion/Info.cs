/*
 * Logs build details once at startup: Start reads the build number from the BuildVersion JSON text
 * asset, adds the product, package and version names, prints one block and destroys its own
 * GameObject.
 */
using System;

using UnityEngine;
using Newtonsoft.Json;

namespace VELMENEX.DevKit.BuildVersion
{
    public class Info : MonoBehaviour
    {
        public const string fileName = "BuildVersion";

        void Start()
        {
            string log = "****************BuildVersion****************\n";
            try
            {
                // A missing asset or bad JSON throws here; the exception is logged and only the
                // Build line is left out of the block.
                Data data = JsonConvert.DeserializeObject<Data>(Resources.Load<TextAsset>(fileName).text);
                log += "Build = " + data.build + "\n";
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            log += "ProductName = " + Application.productName + "\n";
            log += "PackageName = " + Application.identifier + "\n";
            log += "VersionName = " + Application.version + "\n";
            log += "********************************************";
            Debug.Log(log);
            Destroy(gameObject);
        }
    }

    public class Data
    {
        public int build;
    }
}
