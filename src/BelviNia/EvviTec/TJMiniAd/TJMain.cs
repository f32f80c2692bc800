/*
 * Runs the cross-promotion client as one persistent singleton. On Awake it fetches the promo list
 * from ListUrl. The first reply fills the event flag, the fixed promo slots and both the icon and
 * insert rotations, while FreshAdData later re-requests one kind only. The current icon or insert
 * item gets its images downloaded, and then the listener given to Init is told that this kind is
 * ready. Show and click calls send "event|id" to TJAnalysis, and clicks open either the store page
 * or the item's click URL.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

namespace BelviNia.EvviTec.TJMiniAd
{
    /// <summary>
    /// 互推: 读推广列表, 加载图标, 插屏和固定广告位的图片, 上报展示和点击
    /// </summary>
    public class TJMain : MonoBehaviour
    {
        private static TJMain instance;
        /// <summary>
        /// Created on first access with its own object that survives scene loads. Its Awake starts
        /// the list request at once, so the request may already be running before Init sets the
        /// listener.
        /// </summary>
        public static TJMain Instance
        {
            get
            {
                if (instance == null)
                {
                    GameObject obj = new GameObject(typeof(TJMain).Name);
                    instance = obj.AddComponent<TJMain>();
                    DontDestroyOnLoad(obj);
                }
                return instance;
            }
        }

        // 推广列表地址: 发布时设为推广服务器的地址, 默认是程序旁边的示例列表; 图片地址相对于它
        public static string ListUrl = new Uri(Path.Combine(Application.streamingAssetsPath, "TJMiniAd", "promo.json")).AbsoluteUri;

        // 推广列表的内容
        private class PromoList
        {
            /// <summary>
            /// These names must match the list's JSON keys, which Json.NET maps by name, ignoring
            /// case by default.
            /// </summary>
            public bool iconOpen;
            public bool insertOpen;
            public bool eventOpen;
            public List<TJDataItem> icon = new List<TJDataItem>();
            public List<TJDataItem> insert = new List<TJDataItem>();
            public List<TJPromoDataItem> promo = new List<TJPromoDataItem>();
        }

        // 列表到达之前按开启处理
        private bool iconOpen = true;
        private bool insertOpen = true;
        /// <summary>
        /// Stays false until the first list arrives.
        /// </summary>
        private bool eventOpen;

        private List<TJDataItem> icons = new List<TJDataItem>();
        private List<TJDataItem> inserts = new List<TJDataItem>();
        private List<TJPromoDataItem> promos = new List<TJPromoDataItem>();
        /// <summary>
        /// Position in icons. The list is replaced on refresh, but the index is kept so the next
        /// item follows the previous one.
        /// </summary>
        private int iconIndex;
        private int insertIndex;

        private Action<ADTYPE> listener;

        public bool EventOpenState
        {
            get
            {
                return eventOpen;
            }
        }

        void Awake()
        {
            StartCoroutine(RequestList(null));
        }

        /// <summary>
        /// appKey 作为事件的前缀; listener 在图标或插屏准备好时收到通知
        /// </summary>
        public void Init(string appKey, Action<ADTYPE> listener = null)
        {
            TJAnalysis.SetGameKey(appKey);
            this.listener = listener;
        }

        public bool GetAdOpenState(ADTYPE type)
        {
            return type == ADTYPE.icon ? iconOpen : insertOpen;
        }

        public bool isIconReady()
        {
            TJDataItem item = GetIconData();
            return iconOpen && item != null && item.isIconReady;
        }

        public TJDataItem GetIconData()
        {
            // Null while the list is empty, which includes the time between FreshAdData and the
            // reply.
            return icons.Count > 0 ? icons[iconIndex] : null;
        }

        public void ShowIconEvent()
        {
            SendEvent("icon_show", GetIconData());
        }

        /// <summary>
        /// item 为空时打开当前的图标
        /// </summary>
        public void OpenIconUrl(TJDataItem item)
        {
            Open("icon_click", item ?? GetIconData());
        }

        /// <summary>
        /// 按列表顺序换到下一个图标
        /// </summary>
        public void FreshIcon()
        {
            if (icons.Count > 0)
            {
                // Wraps to the start: with 3 icons the index runs 0, 1, 2, 0.
                iconIndex = (iconIndex + 1) % icons.Count;
                StartCoroutine(LoadImages(ADTYPE.icon, icons[iconIndex]));
            }
        }

        public bool isInsertReady()
        {
            TJDataItem item = GetInsertData();
            if (!insertOpen || item == null)
            {
                return false;
            }
            // A screen wider than it is tall counts as landscape, and a square screen uses the
            // portrait image.
            return Screen.width > Screen.height ? item.isInsertReady_landscape : item.isInsertReady_portrait;
        }

        public TJDataItem GetInsertData()
        {
            return inserts.Count > 0 ? inserts[insertIndex] : null;
        }

        public void ShowInsertEvent()
        {
            SendEvent("insert_show", GetInsertData());
        }

        public void OpenInsertUrl(TJDataItem item)
        {
            Open("insert_click", item ?? GetInsertData());
        }

        public void FreshInsert()
        {
            if (inserts.Count > 0)
            {
                insertIndex = (insertIndex + 1) % inserts.Count;
                StartCoroutine(LoadImages(ADTYPE.insert, inserts[insertIndex]));
            }
        }

        public bool isPromoReady(string id)
        {
            TJPromoDataItem item = GetPromoData(id);
            return item != null && item.sprite != null;
        }

        public TJPromoDataItem GetPromoData(string id)
        {
            // The first promo whose id matches, or null.
            return promos.Find(item => item.id == id);
        }

        /// <summary>
        /// 重新请求这类广告的列表, 到达后换到下一个; 这期间没有准备好
        /// </summary>
        public void FreshAdData(ADTYPE type)
        {
            if (type == ADTYPE.icon)
            {
                // A new empty list, so GetIconData returns null until the reply arrives; iconIndex
                // is kept for the next step forward.
                icons = new List<TJDataItem>();
            }
            else
            {
                inserts = new List<TJDataItem>();
            }
            StartCoroutine(RequestList(type));
        }

        // type 为空是第一次请求, 全部更新
        private IEnumerator RequestList(ADTYPE? type)
        {
            WWW www = new WWW(ListUrl);
            yield return www;
            // On failure everything keeps its previous state, and the request is not retried.
            if (!String.IsNullOrEmpty(www.error))
            {
                Debug.Log("推广列表请求失败: " + www.error);
                yield break;
            }

            PromoList list = JsonConvert.DeserializeObject<PromoList>(www.text);
            // Promo slots and the event flag are read only on the first request.
            if (type == null)
            {
                eventOpen = list.eventOpen;
                promos = list.promo;
                foreach (TJPromoDataItem promo in promos)
                {
                    StartCoroutine(LoadTexture(promo.imageUrl, texture => promo.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f))));
                }
            }
            // A null type passes both checks below, so the first reply fills both icons and
            // inserts. A refresh of one kind leaves the other untouched.
            if (type != ADTYPE.insert)
            {
                iconOpen = list.iconOpen;
                icons = list.icon.FindAll(item => item.enable);
                // The first load starts at 0, and a refresh steps on from the old index. For
                // example, old index 1 with 4 enabled icons gives 2, and old index 1 with 2 icons
                // gives 0.
                iconIndex = type == null || icons.Count == 0 ? 0 : (iconIndex + 1) % icons.Count;
                // Images load only when this kind is switched on and at least one enabled item
                // exists.
                if (iconOpen && icons.Count > 0)
                {
                    StartCoroutine(LoadImages(ADTYPE.icon, icons[iconIndex]));
                }
            }
            if (type != ADTYPE.icon)
            {
                insertOpen = list.insertOpen;
                inserts = list.insert.FindAll(item => item.enable);
                insertIndex = type == null || inserts.Count == 0 ? 0 : (insertIndex + 1) % inserts.Count;
                if (insertOpen && inserts.Count > 0)
                {
                    StartCoroutine(LoadImages(ADTYPE.insert, inserts[insertIndex]));
                }
            }
        }

        private IEnumerator LoadImages(ADTYPE type, TJDataItem item)
        {
            if (type == ADTYPE.icon)
            {
                // Loaded textures stay cached on the item, so rotating back to it skips the
                // download.
                if (item.iconTexture2D == null)
                {
                    yield return LoadTexture(item.iconUrl, texture => item.iconTexture2D = texture);
                }
                // Readiness is checked again on the current item before the listener is notified.
                if (isIconReady() && listener != null)
                {
                    listener(ADTYPE.icon);
                }
            }
            else
            {
                if (item.insertTexture2D_portrait == null)
                {
                    // The portrait and landscape images load one after the other, and both are
                    // attempted before readiness is checked.
                    yield return LoadTexture(item.insertUrl_portrait, texture => item.insertTexture2D_portrait = texture);
                }
                if (item.insertTexture2D_landscape == null)
                {
                    yield return LoadTexture(item.insertUrl_landscape, texture => item.insertTexture2D_landscape = texture);
                }
                if (isInsertReady() && listener != null)
                {
                    listener(ADTYPE.insert);
                }
            }
        }

        private IEnumerator LoadTexture(string url, Action<Texture2D> done)
        {
            // Image URLs are resolved against ListUrl. With the list at .../TJMiniAd/promo.json,
            // "img/a.png" becomes .../TJMiniAd/img/a.png, and an absolute URL is used as it is.
            WWW www = new WWW(new Uri(new Uri(ListUrl), url).AbsoluteUri);
            yield return www;
            if (!String.IsNullOrEmpty(www.error))
            {
                Debug.Log("推广图片加载失败: " + url + " " + www.error);
                // done is not called on failure, so the texture field stays null and a later
                // LoadImages tries the download again.
                yield break;
            }
            Texture2D texture = www.texture;
            // The texture is named after the file without its extension, so "img/a.png" gives "a".
            texture.name = Path.GetFileNameWithoutExtension(url);
            done(texture);
        }

        private void Open(string evt, TJDataItem item)
        {
            if (item == null)
            {
                Debug.Log("互推 没有数据");
                return;
            }
            SendEvent(evt, item);
            // App items open the market page for their packages value only on Android. On any
            // other platform, and for other URL types, clickUrl is opened.
            if (item.urlType == URLTYPE.app && Application.platform == RuntimePlatform.Android)
            {
                Application.OpenURL("market://details?id=" + item.packages);
            }
            else
            {
                Application.OpenURL(item.clickUrl);
            }
        }

        private void SendEvent(string evt, TJDataItem item)
        {
            if (item != null)
            {
                // Sent as the event name and the id joined by '|', for example "icon_click|5";
                // nothing is sent without an item.
                TJAnalysis.Event(evt + "|" + item.id);
            }
        }
    }
}
