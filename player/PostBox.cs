// Stand-in, on this machine, for the servers that TJAnalysis posts to (ReYun's log receiver and the
// studio's event server): an HTTP listener on 127.0.0.1 that answers each post, keeps it and prints it.
// Open() points TJAnalysis's addresses at it, so no run or test posts to the addresses in the code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using BelviNia.EvviTec.TJMiniAd;

public static class PostBox
{
    private static HttpListener listener;
    private static string root;
    private static readonly List<string> posts = new List<string>();

    public static void Open()
    {
        if (listener == null)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            root = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            listener = new HttpListener();
            listener.Prefixes.Add(root);
            listener.Start();
            Task.Run(Receive);
        }
        TJAnalysis.Url = root + "receive/rest/";
        TJAnalysis.TJEvenUrl = root + "api/promo/event";
    }

    /// <summary>The posts received since the last Take, each as "path body".</summary>
    public static List<string> Take()
    {
        lock (posts)
        {
            List<string> taken = new List<string>(posts);
            posts.Clear();
            return taken;
        }
    }

    private static async Task Receive()
    {
        while (true)
        {
            HttpListenerContext context = await listener.GetContextAsync();
            string body = new StreamReader(context.Request.InputStream).ReadToEnd();
            string post = context.Request.Url.AbsolutePath + " " + body;
            lock (posts) posts.Add(post);
            Console.WriteLine("post: " + post);
            context.Response.StatusCode = 200;
            context.Response.Close();
        }
    }
}
