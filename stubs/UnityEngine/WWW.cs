// Stand-in for Unity's WWW: a real HTTP GET (or POST when a body is given) through HttpClient, and
// file:// paths read from disk. An unreachable host gives WWW.error, as on a phone offline. A request
// to a server other than this machine goes to WWW.Server instead (this machine), path and query kept,
// so that no run or test calls the servers that the code names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        private static int pending;
        private readonly Task<byte[]> task;
        private Texture2D tex;

        /// <summary>Host or test: where requests to other machines go, path and query kept (http:// or file://).</summary>
        public static string Server = "http://127.0.0.1:9/";

        /// <summary>Every request since the last Engine.Reset: the url as the code built it, and the body (null for a GET).</summary>
        public static List<(string url, string body)> Requests { get; } = new List<(string, string)>();

        public WWW(string url) : this(url, null)
        {
        }

        public WWW(string url, byte[] postData)
        {
            Requests.Add((url, postData == null ? null : System.Text.Encoding.UTF8.GetString(postData)));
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
            if (!uri.IsFile && !uri.IsLoopback) uri = new Uri(new Uri(Server), uri.PathAndQuery.TrimStart('/'));
            if (uri.IsFile) return await File.ReadAllBytesAsync(uri.LocalPath);
            HttpResponseMessage r = postData == null
                ? await client.GetAsync(uri)
                : await client.PostAsync(uri, new ByteArrayContent(postData));
            r.EnsureSuccessStatusCode();
            return await r.Content.ReadAsByteArrayAsync();
        }

        /// <summary>Nothing native is held here: the download's bytes go with the object.</summary>
        public void Dispose()
        {
        }

        public bool isDone => task.IsCompleted;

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
    }
}
