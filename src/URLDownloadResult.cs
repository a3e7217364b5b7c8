/*
 * Plain data holder for one fetched URL: HTTP code, header, HTML, download time, redirect details,
 * and error or blocked flags.
 */
namespace Website_Finder
{
    public class URLDownloadResult
    {
        public bool error;
        public string HttpHeaderText;
        public object HttpHeaderObject;
        public string html;
        public string httpCode;
        public string errorType;
        public string details;
        public double downloadTime;
        public string directedTo;
        public string URLBeforeRedirect;
        public bool CrawlerBlocked;
    }
}
