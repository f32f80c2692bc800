/*
 * Lazily creates one shared instance that wraps a Java com.tjutil.Tools object. It forwards device
 * helpers to that object: language lookup, quitting, launching or restarting apps, clipboard copy,
 * opening links and toasts. Each call is logged through TJLog.
 */
using UnityEngine;
using BelviNia.Tools;
namespace BelviNia.EvviTec.Tools
{
    public class TJTools : TJLogger
    {
        static TJTools instance;

        public static TJTools Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new TJTools();
                }
                return instance;
            }
        }

        AndroidJavaObject _jo;
        /// <summary>
        /// Builds the Java object on first use. If the constructor throws, _jo stays null, so every
        /// later access tries again.
        /// </summary>
        AndroidJavaObject jo
        {
            get
            {
                if (_jo == null)
                {
                    try
                    {
                        _jo = new AndroidJavaObject("com.tjutil.Tools");
                    }
                    catch
                    {
                        _jo = null;
                    }
                }
                return _jo;
            }
        }


        //获取当前语言
        public string GetLanguage()
        {
            string ret = jo.Call<string>("getLanguage");
            TJLog("获取语言：" + ret);
            return ret;
        }

        //退出游戏
        public void QuitGame()
        {

            TJLog("退出游戏");
            // Only QuitGame checks for a missing Java object and falls back to Application.Quit;
            // the other methods call jo without that check.
            if (jo != null)
            {
                jo.Call("quitGame");
            }
            else
            {
                Application.Quit();
            }
        }


        //打开应用
        public void OpenApp(string packageName)
        {
            TJLog("打开应用");
            // Two overloads reach the same Java method name, one with just the package and one
            // with a package and an activity.
            jo.Call("openApp", packageName);
        }
        //打开应用
        public void OpenApp(string packageName, string activityName)
        {
            TJLog("打开应用");
            jo.Call("openApp", packageName, activityName);
        }
        //重启应用
        public void RestartApp()
        {
            TJLog("重启应用");
            jo.Call("restartApp");
        }

        //拷贝字符串
        public void CopyString(string copy)
        {
            TJLog("拷贝文字");
            jo.Call("copyString", copy);
        }


        //打开链接
        public void OpenUrl(string url)
        {
            TJLog("打开链接");
            jo.Call("openUrl", url);
        }

        //提示消息
        public void ShowToast(string msg)
        {
            TJLog("提示消息");
            jo.Call("showToast", msg);
        }

    }
}
