using System;
using System.Linq;

namespace Website_Finder
{
    /// <summary>
    /// Works on a site's home page rather than the address it was found under. One instance is
    /// shared by parallel checks, so it keeps no state between calls.
    /// </summary>
    public class HomePageChecker
    {
        /// <summary>
        /// The host of a URL or bare domain, with its port where it is not the default, without
        /// scheme, path or query: "http://www.example.com/a/b?c=1" gives "www.example.com".
        /// </summary>
        public string TrimToHost(string website)
        {
            string address = website.Contains("://") ? website : "http://" + website;
            return new Uri(address).Authority;
        }

        /// <summary>
        /// Downloads the site's home page and tells whether any of the words (blank ones ignored,
        /// case ignored) occurs in its title, meta description or meta keywords. A failed download
        /// gives false.
        /// </summary>
        public bool DoCheck(string website, string[] words)
        {
            URLDownloadResult HomePage = new Checker().downloadFullURL("http://" + TrimToHost(website));
            if (HomePage.error)
            {
                return false;
            }

            string metaText = MatchProcessor.MetaText(HomePage.html);
            return words.Select(word => word.Trim().ToLower()).Any(word => word.Length > 0 && metaText.Contains(word));
        }
    }
}
