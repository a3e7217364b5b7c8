// Starts the search engine stand-in: SearchEngine.exe <port> <index file>.
using System;
using System.Threading;

namespace SearchEngine
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.WriteLine("Usage: SearchEngine.exe <port> <index file of address<TAB>text lines>");
                return;
            }

            new SearchEngineServer(int.Parse(args[0]), args[1]).Start();
            Console.WriteLine("Serving results at http://127.0.0.1:" + args[0] + "/search");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
