using System;
using System.Linq;

namespace Website_Finder
{
    /// <summary>
    /// Cleans and checks what the user typed into the crawl tabs before a crawl starts.
    /// </summary>
    public static class InputChecker
    {
        /// <summary>
        /// Trims each entry and drops the blank ones.
        /// </summary>
        public static string[] CleanWebsiteList(string[] websites)
        {
            return websites.Select(website => website.Trim()).Where(website => website.Length > 0).ToArray();
        }

        /// <summary>
        /// False for an empty list, or when any entry, with http:// put in front where it has no
        /// scheme, is not an absolute http or https address with a host.
        /// </summary>
        public static bool CheckInputDomainsAreValid(string[] websites)
        {
            if (websites.Length == 0)
            {
                return false;
            }

            foreach (string website in websites)
            {
                string address = website.Contains("://") ? website : "http://" + website;
                Uri uri;
                if (!Uri.TryCreate(address, UriKind.Absolute, out uri) || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps) || uri.Host.Length == 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// True when the text holds at least one line that is not blank.
        /// </summary>
        public static bool CheckSearchQueriesAreEntered(string text)
        {
            return text.Split(new[] { '\r', '\n' }).Any(line => line.Trim().Length > 0);
        }
    }
}
