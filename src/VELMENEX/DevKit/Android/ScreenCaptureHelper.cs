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

            // Polls every 50 ms until the file exists and its length has stopped changing (Unity
            // writes it at the end of a frame). After 5 s without that, as when the main thread is
            // the one waiting here, no path is given.
            long length = -1;
            for (int waited = 0; waited < 5000; waited += 50)
            {
                System.Threading.Thread.Sleep(50);
                if (!System.IO.File.Exists(fullPath)) continue;
                long now = new System.IO.FileInfo(fullPath).Length;
                if (now > 0 && now == length) return fullPath;
                length = now;
            }

            return null;
        }
    }
}
