// Stand-in for the search engine's results pages, which cannot be reached here. It serves its
// results the way the search query crawl reads them without JavaScript: each result an anchor
// href="/url?q=<address>&amp;sa=U", ten a page, no result link past the last one.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Web;

namespace SearchEngine
{
    public class SearchEngineServer : IDisposable
    {
        private readonly HttpListener Listener = new HttpListener();
        private readonly List<string[]> Index;

        /// <summary>
        /// indexFile holds one entry a line: the address, a tab, then the entry's text.
        /// </summary>
        public SearchEngineServer(int port, string indexFile)
        {
            Index = File.ReadAllLines(indexFile).Select(line => line.Split(new[] { '\t' }, 2)).Where(entry => entry.Length == 2).ToList();
            Listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public void Start()
        {
            Listener.Start();
            Task.Run(Serve);
        }

        private async Task Serve()
        {
            while (Listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await Listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }

                string body = "<html><body>Not found</body></html>";
                if (context.Request.Url.AbsolutePath == "/search")
                {
                    int start;
                    int.TryParse(context.Request.QueryString["start"], out start);
                    body = ResultsPage(context.Request.QueryString["q"] ?? "", start);
                }
                else
                {
                    context.Response.StatusCode = 404;
                }

                byte[] bytes = Encoding.UTF8.GetBytes(body);
                context.Response.ContentType = "text/html; charset=utf-8";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        /// <summary>
        /// The entries whose address and text hold every word of the query, case ignored, in file
        /// order, ten from start.
        /// </summary>
        private string ResultsPage(string query, int start)
        {
            string[] words = query.ToLower().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            StringBuilder page = new StringBuilder("<html><head><title>" + HttpUtility.HtmlEncode(query) + "</title></head><body>\n");

            foreach (string[] entry in Index.Where(entry => words.All(word => (entry[0] + " " + entry[1]).ToLower().Contains(word))).Skip(start).Take(10))
            {
                page.Append("<div><a href=\"/url?q=" + HttpUtility.UrlEncode(entry[0]) + "&amp;sa=U\">" + HttpUtility.HtmlEncode(entry[1]) + "</a></div>\n");
            }
            return page.Append("</body></html>").ToString();
        }

        public void Dispose()
        {
            Listener.Close();
        }
    }
}
