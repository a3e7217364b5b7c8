/*
 * Records one link as its source URL, destination URL and anchor text.
 */
using System.Net.Http;

namespace Website_Finder
{
    public class LinkObject
    {
        public string sourceURL;
        public string destinationURL;
        public string anchorText;
    }
}
