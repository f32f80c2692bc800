using UnityEngine;

namespace VELMENEX.DevKit.Android
{
    /// <summary>
    /// Java-facing proxy for "tj.tools.unity.ScreenCaptureHelper". Calls arrive from the Java side.
    /// </summary>
    public class ScreenCaptureHelper : AndroidJavaProxy
    {
        public ScreenCaptureHelper() : base("tj.tools.unity.ScreenCaptureHelper") { }

        public string CaptureScreenshot(string filename)
        {
            // On mobile, Unity writes a relative screenshot name under persistentDataPath, which
            // is where this path points.
            string fullPath = Application.persistentDataPath + "/" + filename;

            // An old file is removed first, so the loop below waits for the new capture rather
            // than finding the stale one.
            if(System.IO.File.Exists(fullPath))
            {
                System.IO.File.Delete(fullPath);
            }

            ScreenCapture.CaptureScreenshot(filename);

            // Polls every 50 ms and returns only once the file exists.
            while (!System.IO.File.Exists(fullPath))
            {
                System.Threading.Thread.Sleep(50);
            }

            return fullPath;
        }
    }
}
