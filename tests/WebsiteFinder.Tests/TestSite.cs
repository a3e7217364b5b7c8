/*
 * TestSite runs a small web server on the loopback address for tests. An HttpListener accepts
 * requests, and a background loop answers each one from dictionaries keyed by request path. Tests
 * fill Pages, Status and Location after construction. The loop reads these dictionaries on every
 * request, so entries added before a request is made are used.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

// The crawl code shares static state (settings, the HTTP client, the Majestic list).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WebsiteFinder.Tests
{
    /// <summary>
    /// A website on 127.0.0.1 and a free port, serving fixed pages by path. A page's status defaults
    /// to 200; a Location header makes it a redirect.
    /// </summary>
    public sealed class TestSite : IDisposable
    {
        /// <summary>
        /// The port is picked at field initialisation, before the constructor builds its prefix
        /// from Root.
        /// </summary>
        public readonly int Port = FreePort();
        public string Root => "http://127.0.0.1:" + Port;
        public readonly Dictionary<string, string> Pages = new Dictionary<string, string>();
        public readonly Dictionary<string, int> Status = new Dictionary<string, int>();
        public readonly Dictionary<string, string> Location = new Dictionary<string, string>();
        private readonly HttpListener Listener = new HttpListener();

        public TestSite()
        {
            // HttpListener requires each prefix to end in a slash.
            Listener.Prefixes.Add(Root + "/");
            Listener.Start();
            // Serve runs in the background and is not awaited, so the constructor returns while
            // requests are being served.
            Task.Run(Serve);
        }

        /// <summary>
        /// Binding to port 0 lets the system choose an unused port. The listener is stopped before
        /// returning, so the caller can bind that port, or use it as an address with nothing
        /// listening.
        /// </summary>
        public static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private async Task Serve()
        {
            while (Listener.IsListening)
            {
                HttpListenerContext context;
                // Once Dispose closes the listener, GetContextAsync throws, and the catch ends the
                // loop.
                try { context = await Listener.GetContextAsync(); }
                catch { return; }
                string path = context.Request.Url.AbsolutePath;
                string body;
                // A path without a page gets "not found" with status 404.
                if (!Pages.TryGetValue(path, out body))
                {
                    body = "not found";
                    context.Response.StatusCode = 404;
                }
                // Status and Location are applied after the page lookup, so they override the 404.
                // A path can have a status with no page, as in the 429 used for /search.
                if (Status.ContainsKey(path)) context.Response.StatusCode = Status[path];
                if (Location.ContainsKey(path)) context.Response.RedirectLocation = Location[path];
                context.Response.Headers["X-Test-Site"] = "yes";
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                context.Response.ContentType = "text/html";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                // Close sends the response and ends this request.
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            Listener.Close();
        }
    }
}
