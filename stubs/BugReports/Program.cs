// Stand-in for the bug report server that Help, Submit Bug posts to, which cannot be reached here.
// BugReports.exe <port> <file>: on 127.0.0.1, a POST /submit-bug with a URL-encoded form has its
// fields appended to the file, each as "name: value" on its own line, then a blank line.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Web;

namespace BugReports
{
    public static class Program
    {
        private static readonly string[] Fields = { "Application", "ExpectedOutcome", "DataEntered", "ActualOutcome" };

        public static void Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.WriteLine("Usage: BugReports.exe <port> <file to append reports to>");
                return;
            }

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
            listener.Start();
            Console.WriteLine("Taking reports at http://127.0.0.1:" + args[0] + "/submit-bug");

            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                if (context.Request.HttpMethod == "POST" && context.Request.Url.AbsolutePath == "/submit-bug")
                {
                    NameValueCollection form;
                    using (StreamReader body = new StreamReader(context.Request.InputStream, context.Request.ContentEncoding))
                    {
                        form = HttpUtility.ParseQueryString(body.ReadToEnd());
                    }

                    string report = "";
                    foreach (string field in Fields)
                    {
                        report += field + ": " + form[field] + Environment.NewLine;
                    }
                    File.AppendAllText(args[1], report + Environment.NewLine);
                }
                else
                {
                    context.Response.StatusCode = 404;
                }
                context.Response.Close();
            }
        }
    }
}
