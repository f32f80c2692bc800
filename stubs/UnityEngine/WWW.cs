// Stand-in for Unity's WWW: a real HTTP GET (or POST when a body is given) through HttpClient, and
// file:// paths read from disk. An unreachable host gives WWW.error, as on a phone offline.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        private static int pending;
        private readonly Task<byte[]> task;
        private Texture2D tex;

        public string url { get; }

        public WWW(string url) : this(url, null)
        {
        }

        public WWW(string url, byte[] postData)
        {
            this.url = url;
            System.Threading.Interlocked.Increment(ref pending);
            task = Fetch(url, postData);
            task.ContinueWith(_ => System.Threading.Interlocked.Decrement(ref pending));
        }

        /// <summary>Waits until every download in flight has ended, so that runs repeat.</summary>
        internal static void Settle()
        {
            while (pending > 0) System.Threading.Thread.Sleep(5);
        }

        private static async Task<byte[]> Fetch(string url, byte[] postData)
        {
            Uri uri = new Uri(url);
            if (uri.IsFile) return await File.ReadAllBytesAsync(uri.LocalPath);
            HttpResponseMessage r = postData == null
                ? await client.GetAsync(uri)
                : await client.PostAsync(uri, new ByteArrayContent(postData));
            r.EnsureSuccessStatusCode();
            return await r.Content.ReadAsByteArrayAsync();
        }

        public bool isDone => task.IsCompleted;

        public override bool keepWaiting => !isDone;

        public string error => task.IsFaulted ? task.Exception.GetBaseException().Message : null;

        public byte[] bytes => task.IsCompletedSuccessfully ? task.Result : new byte[0];

        public string text => System.Text.Encoding.UTF8.GetString(bytes);

        public Texture2D texture
        {
            get
            {
                if (tex == null)
                {
                    tex = new Texture2D(2, 2);
                    tex.LoadImage(bytes);
                }
                return tex;
            }
        }

        public void Dispose()
        {
        }
    }
}
