/*
 * Crawls pages for links and checks whether the other domains they point to can be registered.
 * PerformCheckOnURL handles one page. It calls downloadFullURL, which waits on
 * CrawlConnectionManager and then fetches through a shared HttpClient. It then calls
 * findExternalUrls and findInternalUrls, which scan every href with the same regular expression
 * and drop non-page links through isItAHtmlFile. Internal links are resolved by
 * makeSureLinkIsCrawlable. External hosts are cut down to a registrable name by
 * RemoveAnySubdomains, using the built-in suffix table, and the results are memoised in instance
 * dictionaries. CanWeBuyDomain asks one registrar endpoint and falls back to a second only when
 * the first throws; failures are logged to files and counted on a shared CrawlingDetailsObject
 * under its lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Threading.Tasks;
using System.IO;
using System.Diagnostics;

namespace Website_Finder
{







    /// <summary>
    /// The instance state is the two suffix tables and two memo dictionaries. One instance reuses
    /// its cached subdomain results across every call made on it, and those dictionaries are never
    /// cleared.
    /// </summary>
    public class Checker
    {

     

        /// <summary>
        /// Returns true when the first registrar's exact-match search reports the domain as
        /// available. A definite "not available" answer is final. Only an exception sends the
        /// domain to CanWeBuyDomainSecondary: a network failure, a body that is not JSON, or a
        /// missing ExactMatchDomain or IsAvailable member, which makes the dynamic access or the
        /// cast throw. The CrawlingDetailsObject passed in is both the lock object and the holder
        /// of the RegistrarErrors counter.
        /// </summary>
        public bool CanWeBuyDomain(string domain, CrawlingDetailsObject CrawlingDetailsObject)
        {
            // A new WebClient is made for each call and disposed on both the success path and the
            // failure path.
            WebClient wc = new WebClient();

            // This initial text is what gets appended to the log when the download itself throws,
            // so a failed request still leaves a line in the file.
            string returndata = "No data in download" + Environment.NewLine;

            try
            {
                // The domain is appended to the query string without URL-encoding. DownloadString
                // is blocking, so the calling thread waits for the whole response.
                returndata = wc.DownloadString("https://uk.godaddy.com/domainsapi/v1/search/exact?q=" + domain + "&key=dpp_search&pc=&ptl=");
                // Disposed right after the download and before parsing, so the client is released
                // even when the JSON step throws.
                wc.Dispose();

                // Parsed as an untyped Json.NET object. The member names below are resolved at run
                // time, so a change in the response shape shows up as an exception here, not as a
                // compile error.
                dynamic dt = Newtonsoft.Json.JsonConvert.DeserializeObject(returndata);

                // The explicit cast turns a JSON true or false into a bool. A null or a
                // non-boolean token throws and lands in the catch.
                return (bool)dt.ExactMatchDomain.IsAvailable;
            }
            catch (Exception e)
            {
                wc.Dispose();

                lock (CrawlingDetailsObject)
                {
                    // Appends the raw response to a file in the working directory, for inspecting
                    // unexpected payloads. The file grows without limit. The lock keeps concurrent
                    // checks from writing to it at once.
                    System.IO.File.AppendAllText("GoDaddyJSON.txt", returndata);
                    // The counter is raised inside the same lock as the file append, so each
                    // failure adds one log entry and one count together.
                    CrawlingDetailsObject.RegistrarErrors++;
                }


                // The fallback runs after the lock is released, so a slow second request does not
                // hold up other threads waiting on CrawlingDetailsObject.
                if (CanWeBuyDomainSecondary(domain, CrawlingDetailsObject))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Asks a second registrar's suggestion endpoint, sending the name and the suffix
        /// separately. Returns true only when the response contains the exact fragment for that
        /// suffix with available set to 1, so any change in spacing or field order reads as
        /// unavailable. Failures are logged and counted and return false, with no further fallback.
        /// </summary>
        public bool CanWeBuyDomainSecondary(string domain, CrawlingDetailsObject CrawlingDetailsObject)
        {
            WebClient wc = new WebClient();

            // As in the primary check, this initial text is what gets logged if UploadString
            // throws before returning anything.
            string returndata = "No data in download" + Environment.NewLine;

            // Returns the longest known suffix, with its leading dot. It can be null if no suffix
            // matches.
            string tld = ExtractTLDFromDomain( domain);

            // For example, "shop.example.co.uk" with ".co.uk" gives "shop.example"; subdomains are
            // not stripped here. A null suffix makes this subtraction throw before the try is
            // entered, so that exception goes to the caller and, through CanWeBuyDomain's catch,
            // on to its caller.
            string domainexcltld = domain.Substring(0, domain.Length - tld.Length);

            try
            {
                // The form-encoding header is set before UploadString, which sends the string as
                // the body of a POST.
                wc.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";

                // The name and suffix are joined into the form body without encoding.
                returndata = wc.UploadString("https://www.ovh.co.uk/cgi-bin/ajax/domainSuggest2.cgi", "domain=" + domainexcltld + "&extension=" + tld + "&language=uk");
                wc.Dispose();

                // For ".co.uk" the body must contain { "tld": ".co.uk", "available": 1 } character
                // for character, spaces included.
                if (returndata.Contains("{ \"tld\": \"" + tld + "\", \"available\": 1 }"))
                {
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                wc.Dispose();

                lock (CrawlingDetailsObject)
                {
                    // Same locking pattern as the primary check, but written to a separate log
                    // file so the two endpoints' raw responses stay apart.
                    System.IO.File.AppendAllText("123regJSON.txt", returndata);
                    CrawlingDetailsObject.RegistrarErrors++;
                }
                // Here false means "could not tell" as well as "not available". The return value
                // alone cannot separate the two; only RegistrarErrors records that a failure
                // happened.
                return false;
            }
        }

        /// <summary>
        /// Processes one queued URL. It downloads the page and, on success, extracts external
        /// registrable domains and same-host page links from the HTML. On any download error it
        /// returns early with didErrorOccur set, and neither link list is assigned. Both extractors
        /// get the address reached after redirects, so relative links resolve against the page that
        /// was actually served.
        /// </summary>
        public URLCheckResultObject PerformCheckOnURL(URLsToCheckObject URL)
        {
            // Lowers the priority of whichever thread runs this. The setting stays on that thread
            // after the method returns.
            System.Threading.Thread.CurrentThread.Priority = System.Threading.ThreadPriority.Lowest;

            URLCheckResultObject result = new URLCheckResultObject();

            // Copied before the download, so even an error result says which URL and host it
            // belongs to.
            result.URLAddress = URL.URLAddress;
            result.Host = URL.Host;


            URLDownloadResult res = downloadFullURL(URL.URLAddress);

            if (res.error)
            {
                result.didErrorOccur = true;

                // CrawlerBlocked is copied only when true. downloadFullURL sets it for every
                // non-2xx HTTP status, but not for connection failures or for redirects off the
                // crawled domain.
                if(res.CrawlerBlocked)
                {
                    result.CrawlerBlocked = true;
                }
                return result;
            };


            // res.directedTo is the final URL. If that could not be read, it is the requested URL,
            // and either one serves as the base and the source for hostname filtering.
            result.ListOfExternalDomainsFromURL = findExternalUrls(res.directedTo, res.html, result.Host);

            // hostWeAreCrawling is the queued host, not the host after redirects, so internal
            // links must match the host the crawl started from.
            result.NewListOFURLSToCheck = findInternalUrls(res.directedTo, res.html, result.Host);

            return result;
        }

        public List<LinkObject> findInternalUrls(string currentURL, string html, string hostWeAreCrawling)
        {
            // Created before the outer try, so the outer catch can return whatever was collected
            // before the failure.
            List<LinkObject> listOfLinks = new List<LinkObject>();
            try
            {
               
                // Null HTML gives an empty list, not null.
                if (html == null)
                {
                    return listOfLinks;
                }

                string hostname = "";
                string HostWWW = "http";

                try
                {
                    // The host and scheme of the current page are what makeSureLinkIsCrawlable
                    // uses to build root-relative links.
                    Uri uri = new Uri(currentURL);

                    hostname = uri.Host;
                    HostWWW = uri.Scheme;

                }
                catch
                {
                    // An unparsable currentURL returns null, unlike the empty list for null HTML,
                    // so callers can receive either form of "no links".
                    return null;
                }

                // Captures the value of each href: a quoted value without its quotes, or an
                // unquoted run up to the next whitespace. Matching ignores case, so HREF= counts
                // too, and it does not check that the text sits inside a tag.
                Match m = Regex.Match(html,
       "href\\s*=\\s*(?:[\"'](?<1>[^\"']*)[\"']|(?<1>\\S+))",
       RegexOptions.IgnoreCase);


                while (m.Success)
                {

                    string url = m.Groups[1].ToString();
                    // The match advances before the body runs, so every path through the loop
                    // moves on to the next href.
                    m = m.NextMatch();



                    string resolvedUrl = null;
                    // Trimmed before any test, so a value such as " page.html " is not rejected by
                    // the space check in isItAHtmlFile.
                    url = url.Trim();
                    // A bare "/" is the site root and is skipped; "/index.html" and the like still
                    // go through.
                    if (url != "/")
                    {

                       

                        // Protocol-relative links such as "//cdn.example.com/page" get an http
                        // scheme so they parse as absolute below.
                        if (url.StartsWith("//"))
                        {
                            url = url.Replace("//", "http://");
                        }

                        // Drops scheme links, fragments and non-page file types before any URI
                        // parsing is tried.
                        if (isItAHtmlFile(url))
                        {
                            try
                            {
                                // This succeeds for absolute URLs. Relative ones such as
                                // "about.html" make the constructor throw, which sends them to the
                                // resolver in the catch.
                                Uri uri = new Uri(url);
                                if (uri.Host == hostWeAreCrawling)
                                {
                                    LinkObject l = new LinkObject();

                                    l.destinationURL = url;
                                    l.sourceURL = currentURL;

                                    listOfLinks.Add(l);
                                }
                            }
                            catch (Exception e)
                            {

                                // The resolver returns a full URL, or null to drop the link. Only
                                // this path sets resolvedUrl.
                                resolvedUrl = makeSureLinkIsCrawlable(currentURL, url, hostname, HostWWW);
                            }


                            // resolvedUrl is only set when the link could not be parsed as an
                            // absolute URI above, that is, when it is relative. Absolute links are
                            // fully handled in the first try.
                            if (resolvedUrl != null)
                            {
                                // Both checks are repeated on the resolved form, since that is the
                                // string that gets stored. A resolved value that still fails to
                                // parse is dropped without a trace.
                                try
                                {
                                    Uri uri = new Uri(resolvedUrl);

                                    if (isItAHtmlFile(resolvedUrl) && uri.Host == hostWeAreCrawling)
                                    {
                                        LinkObject l = new LinkObject();

                                        l.destinationURL = resolvedUrl;
                                        l.sourceURL = currentURL;

                                        listOfLinks.Add(l);
                                    }
                                }
                                catch (Exception e)
                                {

                                }

                            }
                        }
                    }
                }

                return listOfLinks;
            }
            catch (Exception e)
            {
                // An unexpected exception returns the links gathered up to that point rather than
                // failing the page.
                return listOfLinks;
            }
        }

        /// <summary>
        /// Collects the registrable domains of other sites linked from the page, lowercased, each
        /// at most once. Only http and https links, including protocol-relative ones after
        /// expansion, are considered, since relative links cannot point to another site. Returns an
        /// empty list for null HTML and null when currentURL cannot be parsed.
        /// </summary>
        public List<string> findExternalUrls(string currentURL, string html, string hostWeAreCrawling)
        {
            List<string> listOfURLS = new List<string>();

            if (html == null)
            {
                return listOfURLS;
            }
            
           




            try
            {
                string hostname = "";

                try
                {
                    // The self-link filter below uses the host of currentURL, which is the page
                    // after redirects.
                    Uri uri = new Uri(currentURL);

                    hostname = uri.Host;
                }
                catch
                {
                    return null;
                }


                // Same href pattern as findInternalUrls, so both lists come from the same set of
                // attribute values.
                Match m = Regex.Match(html,
       "href\\s*=\\s*(?:[\"'](?<1>[^\"']*)[\"']|(?<1>\\S+))",
       RegexOptions.IgnoreCase);

                while (m.Success)
                {

                    // The whole link is lowercased first, so host comparisons and stored domains
                    // are all lowercase.
                    string url = m.Groups[1].ToString().ToLower();
                    // Advancing here, before the continue further down, keeps the loop from
                    // matching the same href again and again.
                    m = m.NextMatch();
                    url = url.Trim();

                    if (url.StartsWith("//"))
                    {
                        url = url.Replace("//", "http://");
                    }

                    // After the expansion above, this lets through http, https and
                    // protocol-relative links; mailto links, relative paths and fragments fail it.
                    if (url.StartsWith("http"))
                    {
                        string host = "";

                        try
                        {
                            Uri uri = new Uri(url);
                            host = uri.Host;
                        }
                        catch
                        {
                            continue;
                        }

                  
                      
                        // A host is kept only if all of these hold. It is longer than 5
                        // characters. It does not contain the crawled host as a substring, which
                        // also drops that host's subdomains. It is not already in the list. It
                        // ends in a known suffix. Duplicates are checked against the host with its
                        // subdomains stripped, as it is stored.
                        if (host.Length > 5 && host.Contains(hostname.ToLower()) == false && listOfURLS.Contains(RemoveAnySubdomains(host)) == false 
                            && DoesDomainHaveValidTLD(host) == true )
                        {
                            host = RemoveAnySubdomains(host);
                            listOfURLS.Add(host.ToLower());
                        }
                    }
                }
                return listOfURLS;
            }
            catch (Exception e)
            {
                // As with internal links, a failure part-way keeps the domains already found.
                return listOfURLS;
            }
        }

        /// <summary>
        /// Suffix table for RemoveAnySubdomains, RemoveTLDandAnySubdomains and
        /// ExtractTLDFromDomain. Each of them stops at the first entry that ends the input, so the
        /// order decides the result. Entries are lowercase, start with a dot, and run roughly from
        /// long to short, which puts compound suffixes such as ".co.uk" ahead of their tails such
        /// as ".uk". A host whose real suffix is not listed falls back to the longest listed tail
        /// it ends with.
        /// </summary>
        public string[] topLevelDomains = {".travelersinsurance", ".accountants", ".lamborghini", ".progressive", ".productions", ".theguardian", ".blackfriday", ".engineering", ".enterprises", ".photography", ".investments", ".motorcycles", ".blockbuster", ".contractors", ".rightathome", ".schaeffler",
".foundation",".swiftcover",".apartments",".associates",".supersport",".immobilien",".industries",".healthcare",".africa.com",".technology",".eurovision",".nationwide",".consulting",".restaurant",".republican",".accountant",
".protection",".properties",".university",".directory",".community",".education",".montblanc",".accenture",".microsoft",".melbourne",".marshalls",".marketing",".financial",".lifestyle",".frontdoor",".lancaster",".solutions",".barcelona",".insurance",".institute",".analytics",".police.uk",".homegoods",".amsterdam",".security",".partners",".computer",".services",".telecity",".lighting",".showtime",".football",".clothing",".pharmacy",".training",".cleaning",".attorney",".budapest",".observer",".holdings",".brussels",".supplies",".broadway",".guardian",".graphics",".download",".capetown",".discover",".discount",".uconnect",".diamonds",".ventures",".business",".builders",".democrat",".pictures",".feedback",".plumbing",".exchange",".mortgage",".esurance",".software",".engineer",".catering",".property",".delivery",".genting",".gallery",".hosting",".hoteles",".holiday",".hangout",
".hamburg",".guitars",".watches",".weather",".website",".wedding",".whoswho",".windows",".winners",".youtube",".zuerich",".flowers",".florist",".flights",".fitness",".fishing",".finance",".markets",".fashion",".farmers",".express",".exposed",
".network",".domains",".cruises",".organic",".courses",".coupons",".country",".cooking",".contact",".company",".cologne",".college",".citadel",".pioneer",".caravan",".capital",
".recipes",".brother",".rentals",".booking",".science",".singles",".surgery",".systems",".theatre",".tickets",".trading",".academy",".kitchen",".com.vc",".aip.ee",
".org.ee",".org.uz",".net.uz",".com.uz",".net.lr",".fie.ee",".org.uy",".net.uy",".mil.uy",".gub.uy",".edu.uy",".com.uy",".com.eg",".nsn.us",".med.ee",".isa.us",".fed.us",
".dni.us",".edu.eg",".org.lr",".plc.uk",".org.uk",".nhs.uk",".net.uk",".gov.lr",".ltd.uk",".gov.uk",".edu.lr",".com.lr",".eun.eg",".org.ug",".com.ug",".edu.bh",".com.ar",
".com.bh",".grp.lk",".gov.bf",".ltd.lk",".gov.eg",".web.lk",".soc.lk",".com.vi",".k12.vi",".net.vi",".org.vi",".lib.ee",".com.vn",".ngo.lk",".net.vn",".org.vn",".edu.vn",".edu.lk",".gov.vn",".org.lk",".int.vn",".com.lk",".int.lk",".biz.vn",
".net.lk",".sch.lk",".pro.vn",".com.vu",".edu.vu",".gov.lk",".net.vu",".org.vu",".gov.ee",".edu.ee",".cn.com",".com.ws",".gov.lc",".net.ws",".org.ws",".edu.lc",".org.lc",
".gov.ws",".mar.it",".net.lc",".edu.ws",".com.lc",".photos",".mil.ec",".gob.ec",".org.lb",".alt.za",".net.lb",".edu.za",".gov.za",".gov.lb",".law.za",".edu.lb",".com.lb",
".mil.za",".net.za",".ngo.za",".nis.za",".org.hu",".org.la",".nom.za",".com.la",".per.la",".gov.la",".org.za",".edu.la",".web.za",".gov.ec",".edu.ec",".abarth",".org.ua",
".net.ua",".physio",".gov.ua",".edu.ua",".com.ua",".mil.eg",".net.la",".int.la",".piaget",".com.kz",".org.ec",".mil.tz",".mil.kz",".abbott",".abbvie",".gov.kz",".net.kz",
".edu.kz",".pro.ec",".med.ec",".k12.ec",".active",".idv.tw",".org.tw",".net.tw",".com.tw",".mil.tw",".gov.tw",".edu.tw",".net.eg",".org.eg",".edu.tt",".gov.tt",".org.kz",
".fin.ec",".net.ec",".com.de",".net.ky",".com.ec",".africa",".int.tt",".pro.tt",".agency",".biz.tt",".net.tt",".org.tt",".com.tt",".org.ky",".sci.eg",".travel",".art.dz",
".com.ky",".kep.tr",".edu.tr",".k12.tr",".mil.tr",".pol.tr",".bel.tr",".gov.tr",".tel.tr",".pol.dz",".bbs.tr",".gov.ky",".edu.ky",".com.se",".gen.tr",".web.tr",".org.tr",
".net.tr",".biz.tr",".airbus",".com.tr",".com.es",".nom.es",".mil.to",".edu.to",".org.to",".net.to",".gov.to",".com.to",".org.es",".airtel",".alipay",".edu.dz",".alsace",
".rnu.tn",".rns.tn",".alstom",".gov.dz",".pictet",".de.com",".anquan",".org.tn",".net.tn",".nat.tn",".net.dz",".ind.tn",".gov.tn",".fin.tn",".ens.tn",".com.tn",".gob.es",
".edu.tm",".mil.tm",".gov.tm",".nom.tm",".net.tm",".org.tm",".org.bb",".com.tm",".edu.es",".gov.tl",".com.et",".gov.et",".web.tj",".org.dz",".org.tj",".nic.tj",".net.tj",
".net.bb",".mil.tj",".int.tj",".gov.tj",".lom.it",".edu.tj",".com.tj",".eu.com",".biz.tj",".gov.bb",".org.et",".edu.bb",".net.th",".com.bb",".lig.it",".gb.com",".laz.it",
".fvg.it",".edu.et",".biz.et",".aramco",".emr.it",".net.et",".com.dz",".org.sz",".biz.bb",".gb.net",".com.fr",".org.sy",".com.sy",".mil.sy",".net.sy",".gov.sy",".edu.sy",
".web.do",".gov.sx",".nom.fr",".red.sv",".org.sv",".gob.sv",".edu.sv",".com.sv",".prd.fr",".sld.do",".org.do",".hu.com",".author",".net.do",".hu.net",".mil.do",".spb.su",
".gov.do",".cam.it",".gob.do",".nov.su",".edu.do",".com.do",".art.do",".bayern",".gov.dm",".edu.dm",".org.dm",".net.dm",".com.dm",".jp.net",".cal.it",".berlin",".pro.cy",
".bharti",".mil.kr",".org.cy",".net.cy",".kr.com",".bas.it",".blanco",".ltd.cy",".gov.cy",".com.cy",".org.st",".net.st",".mil.st",".gov.st",".biz.cy",".edu.st",".no.com",
".com.st",".qc.com",".ru.com",".abr.it",".org.so",".net.so",".com.so",".gov.cx",".org.cw",".net.cw",".org.sn",".edu.it",".edu.sn",".com.sn",".art.sn",".tra.kp",".bostik",
".org.sl",".gov.sl",".edu.sl",".net.sl",".com.sl",".cci.fr",".edu.cw",".broker",".rep.kp",".mil.sh",".org.sh",".gov.sh",".net.sh",".com.sh",".com.cw",".per.sg",".edu.sg",
".gov.sg",".org.sg",".net.sg",".com.sg",".inf.cu",".gov.cu",".net.cu",".org.cu",".edu.cu",".com.cu",".org.kp",".camera",".gov.kp",".com.ge",".edu.kp",".com.kp",".com.ba",
".edu.ge",".org.se",".gov.ge",".gov.kn",".org.ge",".mil.ge",".edu.kn",".net.ge",".career",".org.kn",".net.kn",".pvt.ge",".gov.it",".net.gg",".org.gg",".fhv.se",".quebec",
".sa.com",".com.gh",".edu.gh",".gov.gh",".org.gh",".casino",".racing",".mil.gh",".mil.ba",".com.gi",".ltd.gi",".gov.ba",".gov.sd",".realty",".med.sd",".edu.sd",".org.sd",
".net.sd",".com.sd",".gov.gi",".edu.sc",".org.sc",".net.sc",".gov.sc",".com.sc",".mod.gi",".org.sb",".net.sb",".gov.sb",".edu.sb",".com.sb",".edu.gi",".sch.sa",".edu.sa",
".pub.sa",".med.sa",".gov.sa",".org.sa",".net.sa",".com.sa",".org.gi",".web.co",".mil.rw",".int.rw",".edu.ba",".com.rw",".int.is",".edu.rw",".net.rw",".gov.rw",".com.km",
".rec.co",".mil.ru",".gov.ru",".org.co",".nom.co",".center",".snz.ru",".net.co",".mil.co",".int.co",".chanel",".nkz.ru",".ass.km",".gov.co",".mil.km",".edu.km",".chrome",
".church",".kms.ru",".circle",".org.is",".cmw.ru",".prd.km",".edu.co",".claims",".gov.km",".clinic",".nom.km",".com.co",".org.km",".vrn.ru",".gov.is",".coffee",".comsec",
".condos",".coupon",".credit",".com.ki",".reisen",".udm.ru",".gov.ki",".org.ki",".net.ki",".biz.ki",".tsk.ru",".edu.ki",".net.ba",".tom.ru",".mil.kg",".dating",".datsun",
".stv.ru",".gov.kg",".spb.ru",".edu.kg",".com.kg",".net.kg",".dealer",".org.kg",".degree",".rnd.ru",".ptz.ru",".org.ba",".edu.is",".dental",".edu.an",".design",".com.is",
".nsk.ru",".net.is",".nov.ru",".org.an",".direct",".net.an",".msk.ru",".se.com",".com.an",".org.al",".biz.az",".repair",".doosan",".report",".mil.jo",".gov.jo",".sch.jo",".edu.jo",
".net.jo",".dunlop",".org.jo",".khv.ru",".dupont",".durban",".com.jo",".pro.az",".org.je",".net.je",".sch.ir",".review",".emerck",".energy",".jar.ru",".org.ir",".net.ir",
".gov.ie",".net.al",".estate",".gov.ir",".events",".expert",".mil.az",".us.org",".mil.al",".family",".cbg.ru",".rocher",".web.id",".bir.ru",".mil.cn",".org.cn",".se.net",
".net.cn",".gov.cn",".edu.cn",".rogers",".viajes",".org.ru",".net.ru",".int.ru",".edu.ru",".com.ru",".net.iq",".com.gl",".gov.al",".gov.rs",".edu.az",".edu.rs",".org.rs",
".viking",".edu.gl",".www.ro",".com.cn",".org.az",".net.cm",".rec.ro",".flickr",".nom.ro",".villas",".edu.al",".org.ro",".com.ro",".net.gl",".nom.re",".gov.cm",".com.re",
".org.gl",".sch.qa",".org.qa",".net.qa",".com.cm",".mil.qa",".gov.qa",".edu.qa",".com.qa",".gov.az",".org.py",".net.py",".mil.py",".gov.py",".edu.py",".com.al",".com.py",
".com.gn",".mil.cl",".int.az",".net.az",".ryukyu",".com.az",".safety",".edu.gn",".virgin",".com.pt",".org.ai",".int.pt",".edu.pt",".org.pt",".gov.pt",".net.pt",".gov.gn",
".net.ps",".org.ps",".com.ps",".plo.ps",".sec.ps",".gov.ps",".edu.ps",".org.gn",".sakura",".gob.cl",".gov.cl",".futbol",".vision",".org.iq",".gallup",".net.gn",".com.aw",
".net.ai",".est.pr",".int.ci",".garden",".biz.pr",".pro.pr",".sanofi",".edu.pr",".gov.pr",".org.pr",".net.pr",".com.pr",".com.gp",".net.gp",".net.pn",".edu.pn",".org.pn",
".school",".gov.pn",".net.ci",".edu.gp",".com.iq",".george",".schule",".edu.ci",".mil.iq",".edu.iq",".giving",".gov.iq",".com.ai",".uk.com",".global",".com.io",".waw.pl",
".off.ai",".com.ci",".voting",".org.ci",".gov.cd",".vic.au",".nom.ag",".google",".uk.net",".tas.au",".eu.int",".gratis",".qld.au",".us.com",".voyage",".uy.com",".mil.in",
".vuelos",".gov.in",".walter",".nsw.au",".res.in",".health",".warman",".edu.in",".hermes",".shouji",".hiphop",".act.au",".sch.id",".hockey",".nic.in",".ind.in",".webcam",
".gov.bz",".asn.au",".edu.bz",".org.bz",".net.bz",".hughes",".gov.au",".com.bz",".gen.in",".com.by",".mil.by",".gov.by",".org.bw",".net.ag",".org.in",".imamat",".net.in",
".org.bt",".net.bt",".gov.bt",".insure",".org.ag",".intuit",".edu.ac",".edu.bt",".com.bt",".gov.bs",".edu.bs",".jaguar",".org.bs",".net.bs",".com.bs",".zlg.br",".net.id",
".vet.br",".com.ag",".tur.br",".joburg",".trd.br",".tmp.br",".teo.br",".juegos",".kaufen",".srv.br",".slg.br",".rec.br",".kinder",".kindle",".edu.af",".qsl.br",".psi.br",
".psc.br",".pro.br",".kyknet",".za.com",".elk.pl",".lancia",".ppg.br",".org.br",".latino",".odo.br",".lawyer",".ntr.br",".net.af",".lefrak",".biz.id",".not.br",".edu.au",
".net.br",".mus.br",".soccer",".mil.br",".org.af",".med.br",".com.af",".mat.br",".social",".lel.br",".living",".org.au",".leg.br",".gov.af",".locker",".net.au",".jus.br",
".jor.br",".london",".mil.id",".gr.com",".inf.br",".ind.br",".imb.br",".gov.br",".org.im",".ggf.br",".luxury",".com.au",".madrid",".g12.br",".maison",".makeup",".fst.br",
".net.im",".market",".mattel",".fot.br",".fnd.br",".ven.it",".vda.it",".far.br",".eti.br",".etc.br",".esp.br",".vao.it",".eng.br",".emp.br",".edu.br",".eco.br",".ecn.br",
".gov.pl",".com.ac",".mobily",".cnt.br",".mil.ae",".cng.br",".cim.br",".sos.pl",".bmd.br",".monash",".sex.pl",".rel.pl",".gov.ae",".in.net",".mormon",".com.im",".nom.pl",
".moscow",".mil.pl",".bio.br",".xihuan",".ato.br",".art.br",".gsm.pl",".arq.br",".edu.pl",".biz.pl",".gov.as",".atm.pl",".mutual",".aid.pl",".org.pl",".net.pl",".com.pl",
".org.gp",".sch.ae",".gos.pk",".gop.pk",".gon.pk",".gok.pk",".gob.pk",".gov.pk",".web.pk",".biz.pk",".fam.pk",".org.pk",".edu.pk",".net.pk",".com.pk",".nagoya",".com.gr",
".mil.ph",".ngo.ph",".edu.ph",".gov.ph",".org.ph",".net.ph",".com.ph",".edu.gr",".edu.pf",".org.pf",".com.pf",".net.gr",".net.pe",".com.pe",".org.pe",".mil.pe",".nom.pe",
".gob.pe",".edu.pe",".org.gr",".nom.pa",".med.pa",".abo.pa",".ing.pa",".net.pa",".edu.pa",".sld.pa",".org.pa",".com.pa",".gob.pa",".xperia",".gov.gr",".com.gt",".pro.om",
".org.om",".net.om",".natura",".med.om",".gov.om",".edu.om",".com.om",".studio",".edu.gt",".agr.br",".adv.br",".org.nz",".net.nz",".adm.br",".mil.nz",".org.ae",".mil.bo",
".iwi.nz",".net.bo",".yachts",".gen.nz",".org.bo",".cri.nz",".com.br",".gob.gt",".ind.gt",".com.nr",".net.nr",".org.nr",".edu.nr",".gov.nr",".int.bo",".biz.nr",".mil.gt",
".net.gt",".net.ae",".org.gt",".gob.bo",".mil.ng",".gov.ng",".sch.ng",".org.ng",".net.ng",".gov.bo",".edu.ng",".com.ng",".co.com",".edu.bo",".umb.it",".nom.ad",".nissan",
".supply",".web.nf",".rec.nf",".per.nf",".net.nf",".com.nf",".com.gy",".net.gy",".com.hk",".edu.hk",".gov.hk",".org.na",".com.na",".com.bo",".sydney",".tos.it",".taa.it",
".target",".org.ac",".mil.ac",".pro.na",".org.bm",".idv.hk",".net.bm",".mil.my",".edu.my",".gov.my",".org.my",".net.my",".com.my",".net.hk",".net.mx",".edu.mx",".gob.mx",
".org.mx",".com.mx",".org.hk",".org.mw",".net.mw",".gov.bm",".int.mw",".gov.mw",".edu.mw",".edu.bm",".com.mw",".tattoo",".biz.mw",".tur.ar",".com.hn",".pro.mv",".org.mv",
".net.mv",".com.bm",".office",".mil.mv",".int.mv",".olayan",".gov.mv",".edu.mv",".org.ar",".com.mv",".biz.mv",".org.bi",".edu.hn",".museum",".sic.it",".net.ac",".sex.hu",
".gov.mu",".org.mu",".net.mu",".com.mu",".org.hn",".org.mt",".net.mt",".edu.mt",".com.mt",".net.hn",".org.ms",".net.ms",".gov.ms",".edu.ms",".com.ms",".mil.hn",".gov.mr",
".gob.hn",".net.ar",".mil.ar",".online",".gov.mo",".edu.mo",".org.mo",".net.mo",".com.mo",".com.hr",".org.mn",".edu.mn",".gov.mn",".com.ht",".edu.bi",".org.ml",".net.ml",
".gov.ml",".com.bi",".edu.ml",".com.ml",".oracle",".orange",".inf.mk",".gov.mk",".edu.mk",".net.mk",".org.mk",".com.mk",".tennis",".otsuka",".int.ar",".gov.ar",".com.mg",".mil.mg",
".edu.mg",".gob.ar",".prd.mg",".gov.mg",".nom.mg",".org.mg",".net.ht",".gov.bh",".its.me",".gov.me",".sar.it",".edu.me",".org.me",".net.me",".gov.ac",".pro.ht",".org.ht",
".org.bh",".tienda",".med.ht",".pug.it",".edu.ar",".org.ma",".gov.ma",".net.ma",".pmn.it",".art.ht",".ae.org",".org.ly",".med.ly",".sch.ly",".edu.ly",".plc.ly",".gov.ly",
".net.ly",".com.ly",".net.bh",".ar.com",".asn.lv",".net.lv",".br.com",".mil.lv",".org.lv",".gov.lv",".edu.lv",".com.lv",".pol.ht",".mol.it",".gov.lt",".edu.ht",".org.ls",
".msk.su",".total",".ge.it",".tours",".fr.it",".pb.ao",".co.ao",".fm.it",".trade",".trust",".fi.it",".fg.it",".og.ao",".gv.ao",".fe.it",".fc.it",".ed.ao",".en.it",".tunes",
".cz.it",".ct.it",".cs.it",".cr.it",".co.it",".cn.it",".cl.it",".ci.it",".ch.it",".vegas",".ce.it",".cb.it",".video",".vista",".ca.it",".co.uz",".co.vi",".me.uk",".co.uk",
".ac.uk",".ne.ug",".go.ug",".sc.ug",".ac.ug",".or.ug",".co.ug",".zt.ua",".zp.ua",".vn.ua",".uz.ua",".te.ua",".sm.ua",".ac.vn",".sb.ua",".rv.ua",".pl.ua",".od.ua",".mk.ua",
".lv.ua",".lt.ua",".lg.ua",".kv.ua",".ks.ua",".kr.ua",".km.ua",".ac.za",".co.za",".kh.ua",".if.ua",".dp.ua",".dn.ua",".cv.ua",".cr.ua",".cn.ua",".ck.ua",".tm.za",".in.ua",
".tv.tz",".sc.tz",".or.tz",".ne.tz",".me.tz",".go.tz",".co.tz",".ac.tz",".actor",".adult",".aetna",".co.tt",".nc.tr",".dr.tr",".av.tr",".tv.tr",".co.tm",".go.tj",".co.tj",
".ac.tj",".or.th",".mi.th",".in.th",".go.th",".co.th",".ac.th",".archi",".ac.sz",".co.sz",".audio",".autos",".azure",".baidu",".beats",".tm.cy",".bible",".bingo",".black",
".boats",".co.st",".tm.fr",".ac.cy",".boots",".bosch",".build",".tm.se",".sa.cr",".pp.se",".or.cr",".cards",".go.cr",".fi.cr",".ed.cr",".co.gg",".co.cr",".fh.se",".bd.se",
".ac.se",".ac.cr",".tv.sd",".co.rw",".ac.rw",".co.gl",".chase",".cheap",".chloe",".cisco",".citic",".click",".cloud",".coach",".codes",".crown",".tw.cn",".mo.cn",".cymru",
".hk.cn",".dabur",".zj.cn",".dance",".yn.cn",".xz.cn",".xj.cn",".tj.cn",".sx.cn",".deals",".sn.cn",".sh.cn",".sd.cn",".sc.cn",".qh.cn",".nx.cn",".nm.cn",".ln.cn",".dodge",
".jx.cn",".js.cn",".jl.cn",".drive",".hn.cn",".hl.cn",".dubai",".hi.cn",".he.cn",".hb.cn",".ha.cn",".earth",".gx.cn",".edeka",".email",".epost",".epson",".gz.cn",".gs.cn",
".gd.cn",".fj.cn",".cq.cn",".faith",".bj.cn",".ah.cn",".fedex",".final",".pp.ru",".ac.ru",".in.rs",".ac.rs",".co.rs",".ac.cn",".nt.ro",".tm.ro",".ac.gn",".co.cm",".go.pw",
".ed.pw",".or.pw",".ne.pw",".co.pw",".forex",".forum",".co.cl",".md.ci",".gallo",".ac.pr",".games",".go.ci",".co.pn",".ac.ci",".ed.ci",".gifts",".gives",".glade",".glass",
".co.ci",".globo",".gmail",".or.ci",".gc.ca",".yk.ca",".sk.ca",".qc.ca",".pe.ca",".green",".gripe",".group",".gucci",".on.ca",".guide",".nu.ca",".nt.ca",".ns.ca",".nl.ca",
".nf.ca",".nb.ca",".mb.ca",".bc.ca",".ab.ca",".homes",".horse",".house",".of.by",".iinet",".ikano",".co.bw",".intel",".irish",".jetzt",".tv.br",".koeln",".kyoto",".av.it",
".at.it",".weber",".weibo",".ar.it",".aq.it",".ap.it",".ao.it",".an.it",".al.it",".works",".ag.it",".world",".ac.ae",".xerox",".yahoo",".co.ae",".zippo",".id.ir",".co.ir",
".ac.ir",".ac.in",".za.bz",".co.in",".tv.im",".tt.im",".co.im",".ac.im",".or.id",".my.id",".go.id",".co.id",".ac.id",".co.ca",".co.nl",".nokia",".co.na",".ws.na",".tv.na",
".cc.na",".in.na",".ca.na",".mx.na",".us.na",".dr.na",".or.na",".nowtv",".co.mw",".ac.mw",".omega",".or.mu",".co.mu",".ac.mu",".iz.hr",".or.bi",".osaka",".co.bi",".co.mg",
".tm.mg",".ac.me",".co.me",".tm.mc",".paris",".ac.ma",".co.ma",".id.ly",".parts",".id.lv",".party",".co.ls",".ac.lk",".photo",".co.hu",".co.lc",".ac.be",".tm.hu",".tv.bb",
".pizza",".place",".poker",".co.bb",".praxi",".press",".prime",".rs.ba",".sc.kr",".re.kr",".pe.kr",".or.kr",".ne.kr",".ms.kr",".kg.kr",".hs.kr",".go.kr",".es.kr",".co.kr",
".ac.kr",".promo",".co.ba",".quest",".rehab",".tm.km",".reise",".or.jp",".ne.jp",".lg.jp",".gr.jp",".go.jp",".ed.jp",".co.jp",".ad.jp",".ac.jp",".co.je",".vv.it",".vt.it",
".vs.it",".vr.it",".ricoh",".vi.it",".pp.az",".rocks",".rodeo",".ve.it",".vc.it",".vb.it",".va.it",".ud.it",".tv.it",".ts.it",".tr.it",".tp.it",".to.it",".tn.it",".salon",
".te.it",".ta.it",".sv.it",".wa.au",".ss.it",".sr.it",".sp.it",".sener",".so.it",".seven",".si.it",".sa.au",".sa.it",".nt.au",".ro.it",".rn.it",".rm.it",".shoes",".ri.it",
".rg.it",".oz.au",".id.au",".re.it",".rc.it",".ra.it",".pz.it",".pv.it",".pu.it",".pt.it",".skype",".pr.it",".sling",".smart",".po.it",".pn.it",".smile",".pi.it",".pg.it",
".solar",".pe.it",".pd.it",".pc.it",".or.at",".space",".gv.at",".co.at",".pa.it",".ot.it",".ac.at",".or.it",".stada",".store",".og.it",".nu.it",".study",".no.it",".style",
".sucks",".na.it",".mt.it",".ms.it",".swiss",".mo.it",".mn.it",".tatar",".mi.it",".me.it",".mc.it",".mb.it",".lu.it",".lt.it",".lo.it",".li.it",".tires",".tirol",".le.it",
".lc.it",".tmall",".kr.it",".today",".is.it",".tokyo",".im.it",".tools",".gr.it",".it.ao",".go.it",".toray",".legal",".lexus",".mp.br",".lilly",".linde",".lipsy",".loans",
".locus",".lotte",".lotto",".lupin",".macys",".mango",".fm.br",".media",".miami",".tm.pl",".money",".mopar",".pc.pl",".movie",".am.br",".nadex",".ac.pa",".co.om",".tv.bo",
".nexus",".co.nz",".ac.nz",".bv.nl",".co.gy",".nikon",".ninja",".bz.it",".bt.it",".bs.it",".vodka",".br.it",".bo.it",".bn.it",".bl.it",".bi.it",".bg.it",".wales",".co.ag",
".ba.it",".watch",".co.ve",".lease",".prod",".prof",".able",".surf",".adac",".yoga",".talk",".raid",".ally",".read",".army",".work",".auto",".reit",".kiwi",".baby",".band",
".bank",".taxi",".land",".rent",".rest",".info",".rich",".beer",".best",".life",".like",".jobs",".bike",".bing",".limo",".blog",".blue",".link",".live",".loan",".bofa",
".loft",".zero",".bond",".love",".aero",".team",".luxe",".buzz",".room",".cafe",".rsvp",".call",".camp",".tech",".care",".cars",".casa",".cash",".meet",".meme",".mobi",
".menu",".cbre",".safe",".mini",".mint",".cern",".co.no",".chat",".city",".club",".cool",".name",".sale",".tips",".date",".deal",".moto",".diet",".dish",".docs",".b.br",
".save",".duck",".duns",".post",".navy",".vote",".fail",".town",".fans",".farm",".fast",".fiat",".film",".fire",".fish",".toys",".news",".next",".scot",".ford",".a.se",
".seat",".b.se",".c.se",".d.se",".e.se",".f.se",".seek",".g.se",".h.se",".i.se",".fund",".nico",".k.se",".l.se",".m.se",".n.se",".o.se",".p.se",".r.se",".nike",".zone",
".game",".tube",".s.se",".t.se",".u.se",".w.se",".x.se",".y.se",".z.se",".sexy",".gent",".gift",".show",".gold",".silk",".site",".golf",".skin",".xbox",".goog",".sohu",
".open",".guge",".guru",".song",".help",".here",".sony",".weir",".page",".host",".pars",".spot",".c.la",".wiki",".pics",".imdb",".zara",".asia",".immo",".star",".ping",
".pink",".play",".plus",".wine",".java",".porn",".gap",".sap",".run",".fly",".rio",".fan",".ren",".esq",".qvc",".dwg",".pru",".dot",".pin",".dnp",".pet",".dev",".ott",
".day",".net",".csc",".ong",".cfd",".one",".ceo",".obi",".cbs",".ntt",".edu",".nra",".xxx",".now",".abb",".ngo",".aco",".new",".aeg",".nba",".cba",".mtn",".anz",".mov",
".car",".moi",".axa",".gov",".zip",".mma",".bbt",".mlb",".bcn",".meo",".bzh",".med",".bot",".mba",".bet",".ltd",".bio",".lol",".bmw",".law",".cal",".yun",".you",".xyz",
".int",".xin",".wtf",".wtc",".wme",".win",".wed",".vip",".vet",".ups",".trv",".top",".thd",".tci",".tax",".tab",".stc",".srt",".srl",".soy",".sky",".ski",".sex",".tel",
".mil",".sas",".foo",".rip",".fit",".ril",".eus",".red",".eat",".pub",".pnc",".dog",".pid",".ooo",".dad",".onl",".crs",".biz",".off",".ceb",".nyc",".cbn",".nrw",".com",
".org",".aaa",".nhk",".abc",".nfl",".ads",".nec",".msd",".app",".mom",".bar",".pro",".bbc",".mit",".cab",".men",".buy",".man",".bid",".bnl",".lat",".joy",".jnj",".jmp",
".iwc",".itv",".ist",".ink",".ing",".ice",".how",".hiv",".hbo",".got",".goo",".cat",".gmx",".bom",".sew",".li",".lc",".ar",".aq",".lb",".la",".kz",".ao",".ky",".kr",".kp",
".kn",".an",".am",".km",".ki",".kg",".jp",".jo",".al",".ai",".je",".ag",".it",".is",".af",".ir",".iq",".io",".in",".im",".ae",".ie",".ad",".cx",".cz",".de",".dj",".cw",
".cv",".dk",".dm",".do",".cu",".dz",".ec",".cr",".yt",".ee",".ws",".wf",".vu",".vn",".vi",".co",".vg",".ve",".vc",".va",".uz",".eg",".uy",".us",".uk",".ug",".ua",".tz",
".tw",".tv",".tt",".es",".cn",".tr",".tp",".to",".cm",".tn",".tm",".cl",".et",".tl",".tk",".tj",".th",".tg",".tf",".td",".ci",".ch",".cg",".cf",".cd",".cc",".eu",".fi",
".tc",".fm",".fo",".fr",".sz",".ca",".sy",".sx",".sv",".bz",".su",".st",".by",".sr",".bw",".bv",".so",".sn",".sm",".bt",".sl",".sk",".sj",".si",".bs",".sh",".sg",".ga",
".gb",".gd",".ge",".gf",".gg",".gh",".gi",".se",".sd",".sc",".sb",".sa",".gl",".rw",".ru",".rs",".ro",".re",".gm",".gn",".qa",".py",".pw",".pt",".ps",".gp",".pr",".pn",
".pm",".pl",".pk",".gq",".gr",".ph",".br",".pf",".pe",".pa",".gs",".gt",".bo",".om",".nz",".nu",".nr",".no",".bm",".nl",".gw",".bj",".gy",".ng",".nf",".hk",".ne",".bi",
".nc",".bh",".bg",".na",".bf",".be",".my",".mx",".hm",".bb",".hn",".mw",".mv",".mu",".mt",".ba",".ms",".mr",".hr",".mq",".mp",".az",".ax",".aw",".mo",".ht",".mn",".ml",
".mk",".mh",".mg",".me",".md",".mc",".ma",".au",".ly",".lv",".lu",".at",".as",".lt",".ls",".lr",".lk",".hu",".id",".ac" };

        /// <summary>
        /// Holds the same entries as topLevelDomains in reverse order, so the shortest suffixes
        /// come first. DoesDomainHaveValidTLD gives the same yes or no whichever order is used.
        /// </summary>
        public string[] topLevelDomainsReversed = { ".ac", ".id", ".hu", ".lk", ".lr", ".ls", ".lt", ".as", ".at", ".lu", ".lv", ".ly", ".au", ".ma", ".mc", ".md", ".me", ".mg", ".mh", ".mk", ".ml", ".mn", ".ht", ".mo", ".aw", ".ax", ".az", ".mp", ".mq", ".hr",
".mr",".ms",".ba",".mt",".mu",".mv",".mw",".hn",".bb",".hm",".mx",".my",".be",".bf",".na",".bg",".bh",".nc",".bi",".ne",".hk",".nf",".ng",".gy",
".bj",".gw",".nl",".bm",".no",".nr",".nu",".nz",".om",".bo",".gt",".gs",".pa",".pe",".pf",".br",".ph",".gr",".gq",".pk",".pl",".pm",".pn",".pr",
".gp",".ps",".pt",".pw",".py",".qa",".gn",".gm",".re",".ro",".rs",".ru",".rw",".gl",".sa",".sb",".sc",".sd",".se",".gi",".gh",".gg",".gf",".ge",
".gd",".gb",".ga",".sg",".sh",".bs",".si",".sj",".sk",".sl",".bt",".sm",".sn",".so",".bv",".bw",".sr",".by",".st",".su",".bz",".sv",".sx",".sy",
".ca",".sz",".fr",".fo",".fm",".tc",".fi",".eu",".cc",".cd",".cf",".cg",".ch",".ci",".td",".tf",".tg",".th",".tj",".tk",".tl",".et",".cl",".tm",
".tn",".cm",".to",".tp",".tr",".cn",".es",".tt",".tv",".tw",".tz",".ua",".ug",".uk",".us",".uy",".eg",".uz",".va",".vc",".ve",".vg",".co",".vi",
".vn",".vu",".wf",".ws",".ee",".yt",".cr",".ec",".dz",".cu",".do",".dm",".dk",".cv",".cw",".dj",".de",".cz",".cx",".ad",".ie",".ae",".im",".in",
".io",".iq",".ir",".af",".is",".it",".ag",".je",".ai",".al",".jo",".jp",".kg",".ki",".km",".am",".an",".kn",".kp",".kr",".ky",".ao",".kz",".la",
".lb",".aq",".ar",".lc",".li",".sew",".bom",".gmx",".cat",".goo",".got",".hbo",".hiv",".how",".ice",".ing",".ink",".ist",".itv",".iwc",".jmp",
".jnj",".joy",".lat",".bnl",".bid",".man",".buy",".men",".cab",".mit",".bbc",".pro",".bar",".mom",".app",".msd",".nec",".ads",".nfl",".abc",".nhk",
".aaa",".org",".com",".nrw",".cbn",".nyc",".ceb",".off",".biz",".crs",".onl",".dad",".ooo",".pid",".dog",".pnc",".pub",".eat",".red",".eus",".ril",
".fit",".rip",".foo",".sas",".mil",".tel",".sex",".ski",".sky",".soy",".srl",".srt",".stc",".tab",".tax",".tci",".thd",".top",".trv",".ups",".vet",
".vip",".wed",".win",".wme",".wtc",".wtf",".xin",".int",".xyz",".you",".yun",".cal",".law",".bmw",".lol",".bio",".ltd",".bet",".mba",".bot",".med",
".bzh",".meo",".bcn",".mlb",".bbt",".mma",".zip",".gov",".axa",".moi",".car",".mov",".anz",".mtn",".cba",".nba",".aeg",".new",".aco",".ngo",".abb",
".now",".xxx",".nra",".edu",".ntt",".cbs",".obi",".ceo",".one",".cfd",".ong",".csc",".net",".day",".ott",".dev",".pet",".dnp",".pin",".dot",".pru",
".dwg",".qvc",".esq",".ren",".fan",".rio",".fly",".run",".sap",".gap",".porn",".java",".wine",".plus",".play",".pink",".ping",".star",".immo",
".asia",".zara",".imdb",".pics",".wiki",".c.la",".spot",".pars",".host",".page",".weir",".sony",".here",".help",".song",".guru",".guge",".open",
".sohu",".goog",".xbox",".skin",".golf",".site",".silk",".gold",".show",".gift",".gent",".sexy",".z.se",".y.se",".x.se",".w.se",".u.se",".t.se",
".s.se",".tube",".game",".zone",".nike",".r.se",".p.se",".o.se",".n.se",".m.se",".l.se",".k.se",".nico",".fund",".i.se",".h.se",".g.se",".seek",
".f.se",".e.se",".d.se",".c.se",".b.se",".seat",".a.se",".ford",".scot",".next",".news",".toys",".fish",".fire",".film",".fiat",".fast",".farm",
".fans",".town",".fail",".vote",".navy",".post",".duns",".duck",".save",".b.br",".docs",".dish",".diet",".moto",".deal",".date",".tips",".sale",
".name",".cool",".club",".city",".chat",".co.no",".cern",".mint",".mini",".safe",".cbre",".menu",".mobi",".meme",".meet",".cash",".casa",".cars",
".care",".tech",".camp",".call",".rsvp",".cafe",".room",".buzz",".luxe",".team",".aero",".love",".bond",".zero",".loft",".bofa",".loan",".live",
".link",".blue",".blog",".limo",".bing",".bike",".jobs",".like",".life",".best",".beer",".rich",".info",".rest",".rent",".land",".taxi",".bank",
".band",".baby",".kiwi",".reit",".auto",".work",".army",".read",".ally",".raid",".talk",".yoga",".adac",".surf",".able",".prof",".prod",".lease",
".co.ve",".watch",".ba.it",".co.ag",".wales",".bg.it",".bi.it",".bl.it",".bn.it",".bo.it",".br.it",".vodka",".bs.it",".bt.it",".bz.it",".ninja",
".nikon",".co.gy",".bv.nl",".ac.nz",".co.nz",".nexus",".tv.bo",".co.om",".ac.pa",".nadex",".am.br",".movie",".pc.pl",".mopar",".money",".tm.pl",
".miami",".media",".fm.br",".mango",".macys",".lupin",".lotto",".lotte",".locus",".loans",".lipsy",".linde",".lilly",".mp.br",".lexus",".legal",
".toray",".go.it",".it.ao",".gr.it",".tools",".im.it",".tokyo",".is.it",".today",".kr.it",".tmall",".lc.it",".le.it",".tirol",".tires",".li.it",
".lo.it",".lt.it",".lu.it",".mb.it",".mc.it",".me.it",".mi.it",".tatar",".mn.it",".mo.it",".swiss",".ms.it",".mt.it",".na.it",".sucks",".style",
".no.it",".study",".nu.it",".og.it",".store",".stada",".or.it",".ac.at",".ot.it",".pa.it",".co.at",".gv.at",".space",".or.at",".pc.it",".pd.it",
".pe.it",".solar",".pg.it",".pi.it",".smile",".pn.it",".po.it",".smart",".sling",".pr.it",".skype",".pt.it",".pu.it",".pv.it",".pz.it",".ra.it",
".rc.it",".re.it",".id.au",".oz.au",".rg.it",".ri.it",".shoes",".rm.it",".rn.it",".ro.it",".nt.au",".sa.it",".sa.au",".si.it",".seven",".so.it",
".sener",".sp.it",".sr.it",".ss.it",".wa.au",".sv.it",".ta.it",".te.it",".salon",".tn.it",".to.it",".tp.it",".tr.it",".ts.it",".tv.it",".ud.it",
".va.it",".vb.it",".vc.it",".ve.it",".rodeo",".rocks",".pp.az",".vi.it",".ricoh",".vr.it",".vs.it",".vt.it",".vv.it",".co.je",".ac.jp",".ad.jp",
".co.jp",".ed.jp",".go.jp",".gr.jp",".lg.jp",".ne.jp",".or.jp",".reise",".tm.km",".rehab",".quest",".co.ba",".promo",".ac.kr",".co.kr",".es.kr",
".go.kr",".hs.kr",".kg.kr",".ms.kr",".ne.kr",".or.kr",".pe.kr",".re.kr",".sc.kr",".rs.ba",".prime",".press",".praxi",".co.bb",".poker",".place",
".pizza",".tv.bb",".tm.hu",".ac.be",".co.lc",".co.hu",".photo",".ac.lk",".co.ls",".party",".id.lv",".parts",".id.ly",".co.ma",".ac.ma",".paris",
".tm.mc",".co.me",".ac.me",".tm.mg",".co.mg",".co.bi",".osaka",".or.bi",".iz.hr",".ac.mu",".co.mu",".or.mu",".omega",".ac.mw",".co.mw",".nowtv",
".or.na",".dr.na",".us.na",".mx.na",".ca.na",".in.na",".cc.na",".tv.na",".ws.na",".co.na",".nokia",".co.nl",".co.ca",".ac.id",".co.id",".go.id",
".my.id",".or.id",".ac.im",".co.im",".tt.im",".tv.im",".co.in",".za.bz",".ac.in",".ac.ir",".co.ir",".id.ir",".zippo",".co.ae",".yahoo",".xerox",
".ac.ae",".world",".ag.it",".works",".al.it",".an.it",".ao.it",".ap.it",".aq.it",".ar.it",".weibo",".weber",".at.it",".av.it",".kyoto",".koeln",
".tv.br",".jetzt",".irish",".intel",".co.bw",".ikano",".iinet",".of.by",".house",".horse",".homes",".ab.ca",".bc.ca",".mb.ca",".nb.ca",".nf.ca",
".nl.ca",".ns.ca",".nt.ca",".nu.ca",".guide",".on.ca",".gucci",".group",".gripe",".green",".pe.ca",".qc.ca",".sk.ca",".yk.ca",".gc.ca",".or.ci",
".gmail",".globo",".co.ci",".glass",".glade",".gives",".gifts",".ed.ci",".ac.ci",".co.pn",".go.ci",".games",".ac.pr",".gallo",".md.ci",".co.cl",
".forum",".forex",".co.pw",".ne.pw",".or.pw",".ed.pw",".go.pw",".co.cm",".ac.gn",".tm.ro",".nt.ro",".ac.cn",".co.rs",".ac.rs",".in.rs",".ac.ru",
".pp.ru",".final",".fedex",".ah.cn",".bj.cn",".faith",".cq.cn",".fj.cn",".gd.cn",".gs.cn",".gz.cn",".epson",".epost",".email",".edeka",".gx.cn",
".earth",".ha.cn",".hb.cn",".he.cn",".hi.cn",".dubai",".hl.cn",".hn.cn",".drive",".jl.cn",".js.cn",".jx.cn",".dodge",".ln.cn",".nm.cn",".nx.cn",
".qh.cn",".sc.cn",".sd.cn",".sh.cn",".sn.cn",".deals",".sx.cn",".tj.cn",".xj.cn",".xz.cn",".yn.cn",".dance",".zj.cn",".dabur",".hk.cn",".cymru",
".mo.cn",".tw.cn",".crown",".codes",".coach",".cloud",".click",".citic",".cisco",".chloe",".cheap",".chase",".co.gl",".ac.rw",".co.rw",".tv.sd",
".ac.cr",".ac.se",".bd.se",".fh.se",".co.cr",".co.gg",".ed.cr",".fi.cr",".go.cr",".cards",".or.cr",".pp.se",".sa.cr",".tm.se",".build",".bosch",
".boots",".ac.cy",".tm.fr",".co.st",".boats",".black",".bingo",".bible",".tm.cy",".beats",".baidu",".azure",".autos",".audio",".co.sz",".ac.sz",
".archi",".ac.th",".co.th",".go.th",".in.th",".mi.th",".or.th",".ac.tj",".co.tj",".go.tj",".co.tm",".tv.tr",".av.tr",".dr.tr",".nc.tr",".co.tt",
".aetna",".adult",".actor",".ac.tz",".co.tz",".go.tz",".me.tz",".ne.tz",".or.tz",".sc.tz",".tv.tz",".in.ua",".tm.za",".ck.ua",".cn.ua",".cr.ua",
".cv.ua",".dn.ua",".dp.ua",".if.ua",".kh.ua",".co.za",".ac.za",".km.ua",".kr.ua",".ks.ua",".kv.ua",".lg.ua",".lt.ua",".lv.ua",".mk.ua",".od.ua",
".pl.ua",".rv.ua",".sb.ua",".ac.vn",".sm.ua",".te.ua",".uz.ua",".vn.ua",".zp.ua",".zt.ua",".co.ug",".or.ug",".ac.ug",".sc.ug",".go.ug",".ne.ug",
".ac.uk",".co.uk",".me.uk",".co.vi",".co.uz",".ca.it",".vista",".video",".cb.it",".ce.it",".vegas",".ch.it",".ci.it",".cl.it",".cn.it",".co.it",
".cr.it",".cs.it",".ct.it",".cz.it",".tunes",".en.it",".ed.ao",".fc.it",".fe.it",".gv.ao",".og.ao",".fg.it",".fi.it",".trust",".trade",".fm.it",
".co.ao",".pb.ao",".fr.it",".tours",".ge.it",".total",".msk.su",".org.ls",".edu.ht",".gov.lt",".mol.it",".pol.ht",".com.lv",".edu.lv",".gov.lv",
".org.lv",".mil.lv",".br.com",".net.lv",".asn.lv",".ar.com",".net.bh",".com.ly",".net.ly",".gov.ly",".plc.ly",".edu.ly",".sch.ly",".med.ly",
".org.ly",".ae.org",".art.ht",".pmn.it",".net.ma",".gov.ma",".org.ma",".edu.ar",".pug.it",".med.ht",".tienda",".org.bh",".org.ht",".pro.ht",
".gov.ac",".net.me",".org.me",".edu.me",".sar.it",".gov.me",".its.me",".gov.bh",".net.ht",".org.mg",".nom.mg",".gov.mg",".prd.mg",".gob.ar",
".edu.mg",".mil.mg",".com.mg",".gov.ar",".int.ar",".otsuka",".tennis",".com.mk",".org.mk",".net.mk",".edu.mk",".gov.mk",".inf.mk",".orange",
".oracle",".com.ml",".edu.ml",".com.bi",".gov.ml",".net.ml",".org.ml",".edu.bi",".com.ht",".gov.mn",".edu.mn",".org.mn",".com.hr",".com.mo",
".net.mo",".org.mo",".edu.mo",".gov.mo",".online",".mil.ar",".net.ar",".gob.hn",".gov.mr",".mil.hn",".com.ms",".edu.ms",".gov.ms",".net.ms",
".org.ms",".net.hn",".com.mt",".edu.mt",".net.mt",".org.mt",".org.hn",".com.mu",".net.mu",".org.mu",".gov.mu",".sex.hu",".net.ac",".sic.it",
".museum",".edu.hn",".org.bi",".biz.mv",".com.mv",".org.ar",".edu.mv",".gov.mv",".olayan",".int.mv",".mil.mv",".office",".com.bm",".net.mv",
".org.mv",".pro.mv",".com.hn",".tur.ar",".biz.mw",".tattoo",".com.mw",".edu.bm",".edu.mw",".gov.mw",".int.mw",".gov.bm",".net.mw",".org.mw",
".org.hk",".com.mx",".org.mx",".gob.mx",".edu.mx",".net.mx",".net.hk",".com.my",".net.my",".org.my",".gov.my",".edu.my",".mil.my",".net.bm",
".idv.hk",".org.bm",".pro.na",".mil.ac",".org.ac",".target",".taa.it",".tos.it",".sydney",".com.bo",".com.na",".org.na",".gov.hk",".edu.hk",
".com.hk",".net.gy",".com.gy",".com.nf",".net.nf",".per.nf",".rec.nf",".web.nf",".supply",".nissan",".nom.ad",".umb.it",".edu.bo",".co.com",
".com.ng",".edu.ng",".gov.bo",".net.ng",".org.ng",".sch.ng",".gov.ng",".mil.ng",".gob.bo",".org.gt",".net.ae",".net.gt",".mil.gt",".biz.nr",
".int.bo",".gov.nr",".edu.nr",".org.nr",".net.nr",".com.nr",".ind.gt",".gob.gt",".com.br",".cri.nz",".org.bo",".gen.nz",".yachts",".net.bo",
".iwi.nz",".mil.bo",".org.ae",".mil.nz",".adm.br",".net.nz",".org.nz",".adv.br",".agr.br",".edu.gt",".studio",".com.om",".edu.om",".gov.om",
".med.om",".natura",".net.om",".org.om",".pro.om",".com.gt",".gov.gr",".xperia",".gob.pa",".com.pa",".org.pa",".sld.pa",".edu.pa",".net.pa",
".ing.pa",".abo.pa",".med.pa",".nom.pa",".org.gr",".edu.pe",".gob.pe",".nom.pe",".mil.pe",".org.pe",".com.pe",".net.pe",".net.gr",".com.pf",
".org.pf",".edu.pf",".edu.gr",".com.ph",".net.ph",".org.ph",".gov.ph",".edu.ph",".ngo.ph",".mil.ph",".com.gr",".nagoya",".com.pk",".net.pk",
".edu.pk",".org.pk",".fam.pk",".biz.pk",".web.pk",".gov.pk",".gob.pk",".gok.pk",".gon.pk",".gop.pk",".gos.pk",".sch.ae",".org.gp",".com.pl",
".net.pl",".org.pl",".aid.pl",".mutual",".atm.pl",".gov.as",".biz.pl",".edu.pl",".arq.br",".gsm.pl",".art.br",".ato.br",".xihuan",".bio.br",".mil.pl",
".moscow",".nom.pl",".com.im",".mormon",".in.net",".gov.ae",".rel.pl",".sex.pl",".monash",".bmd.br",".sos.pl",".cim.br",".cng.br",".mil.ae",
".cnt.br",".mobily",".com.ac",".gov.pl",".ecn.br",".eco.br",".edu.br",".emp.br",".eng.br",".vao.it",".esp.br",".etc.br",".eti.br",".far.br",
".vda.it",".ven.it",".fnd.br",".fot.br",".mattel",".market",".net.im",".fst.br",".makeup",".maison",".g12.br",".madrid",".com.au",".luxury",
".ggf.br",".org.im",".gov.br",".imb.br",".ind.br",".inf.br",".gr.com",".mil.id",".london",".jor.br",".jus.br",".net.au",".locker",".gov.af",
".leg.br",".org.au",".living",".lel.br",".social",".mat.br",".com.af",".med.br",".org.af",".mil.br",".soccer",".mus.br",".net.br",".edu.au",
".not.br",".biz.id",".lefrak",".net.af",".ntr.br",".lawyer",".odo.br",".latino",".org.br",".ppg.br",".lancia",".elk.pl",".za.com",".kyknet",
".pro.br",".psc.br",".psi.br",".qsl.br",".edu.af",".kindle",".kinder",".rec.br",".slg.br",".srv.br",".kaufen",".juegos",".teo.br",".tmp.br",
".trd.br",".joburg",".tur.br",".com.ag",".vet.br",".net.id",".zlg.br",".com.bs",".net.bs",".org.bs",".jaguar",".edu.bs",".gov.bs",".com.bt",
".edu.bt",".edu.ac",".intuit",".org.ag",".insure",".gov.bt",".net.bt",".org.bt",".net.in",".imamat",".org.in",".net.ag",".org.bw",".gov.by",
".mil.by",".com.by",".gen.in",".com.bz",".gov.au",".hughes",".net.bz",".org.bz",".edu.bz",".asn.au",".gov.bz",".webcam",".ind.in",".nic.in",
".hockey",".sch.id",".act.au",".hiphop",".shouji",".hermes",".edu.in",".warman",".health",".res.in",".nsw.au",".walter",".gov.in",".vuelos",
".mil.in",".uy.com",".voyage",".us.com",".qld.au",".gratis",".eu.int",".tas.au",".uk.net",".google",".nom.ag",".vic.au",".gov.cd",".org.ci",
".voting",".com.ci",".off.ai",".waw.pl",".com.io",".global",".uk.com",".com.ai",".gov.iq",".giving",".edu.iq",".mil.iq",".edu.ci",".schule",
".george",".com.iq",".edu.gp",".net.ci",".gov.pn",".school",".org.pn",".edu.pn",".net.pn",".net.gp",".com.gp",".com.pr",".net.pr",".org.pr",
".gov.pr",".edu.pr",".sanofi",".pro.pr",".biz.pr",".garden",".int.ci",".est.pr",".net.ai",".com.aw",".net.gn",".gallup",".org.iq",".vision",
".futbol",".gov.cl",".gob.cl",".sakura",".org.gn",".edu.ps",".gov.ps",".sec.ps",".plo.ps",".com.ps",".org.ps",".net.ps",".gov.gn",".net.pt",
".gov.pt",".org.pt",".edu.pt",".int.pt",".org.ai",".com.pt",".virgin",".edu.gn",".safety",".com.az",".ryukyu",".net.az",".int.az",".mil.cl",
".com.gn",".com.py",".com.al",".edu.py",".gov.py",".mil.py",".net.py",".org.py",".gov.az",".com.qa",".edu.qa",".gov.qa",".mil.qa",".com.cm",
".net.qa",".org.qa",".sch.qa",".org.gl",".com.re",".gov.cm",".nom.re",".net.gl",".com.ro",".org.ro",".edu.al",".villas",".nom.ro",".flickr",
".rec.ro",".net.cm",".org.az",".com.cn",".www.ro",".edu.gl",".viking",".org.rs",".edu.rs",".edu.az",".gov.rs",".gov.al",".com.gl",".net.iq",
".com.ru",".edu.ru",".int.ru",".net.ru",".org.ru",".viajes",".rogers",".edu.cn",".gov.cn",".net.cn",".se.net",".org.cn",".mil.cn",".bir.ru",
".web.id",".rocher",".cbg.ru",".family",".mil.al",".us.org",".mil.az",".expert",".events",".gov.ir",".estate",".net.al",".gov.ie",".net.ir",
".org.ir",".jar.ru",".energy",".emerck",".review",".sch.ir",".net.je",".org.je",".pro.az",".com.jo",".durban",".dupont",".khv.ru",".org.jo",
".dunlop",".net.jo",".edu.jo",".sch.jo",".gov.jo",".mil.jo",".report",".doosan",".repair",".biz.az",".org.al",".com.an",".se.com",".msk.ru",
".net.an",".direct",".org.an",".nov.ru",".net.is",".nsk.ru",".com.is",".design",".edu.an",".dental",".edu.is",".org.ba",".ptz.ru",".rnd.ru",
".degree",".org.kg",".dealer",".net.kg",".com.kg",".edu.kg",".spb.ru",".gov.kg",".stv.ru",".datsun",".dating",".mil.kg",".tom.ru",".net.ba",
".edu.ki",".tsk.ru",".biz.ki",".net.ki",".org.ki",".gov.ki",".udm.ru",".reisen",".com.ki",".credit",".coupon",".condos",".comsec",".coffee",
".gov.is",".vrn.ru",".org.km",".com.co",".nom.km",".clinic",".gov.km",".claims",".edu.co",".prd.km",".cmw.ru",".org.is",".circle",".kms.ru",
".church",".chrome",".edu.km",".mil.km",".gov.co",".ass.km",".nkz.ru",".chanel",".int.co",".mil.co",".net.co",".snz.ru",".center",".nom.co",
".org.co",".gov.ru",".mil.ru",".rec.co",".com.km",".gov.rw",".net.rw",".edu.rw",".int.is",".com.rw",".edu.ba",".int.rw",".mil.rw",".web.co",
".org.gi",".com.sa",".net.sa",".org.sa",".gov.sa",".med.sa",".pub.sa",".edu.sa",".sch.sa",".edu.gi",".com.sb",".edu.sb",".gov.sb",".net.sb",
".org.sb",".mod.gi",".com.sc",".gov.sc",".net.sc",".org.sc",".edu.sc",".gov.gi",".com.sd",".net.sd",".org.sd",".edu.sd",".med.sd",".realty",
".gov.sd",".gov.ba",".ltd.gi",".com.gi",".mil.ba",".mil.gh",".racing",".casino",".org.gh",".gov.gh",".edu.gh",".com.gh",".sa.com",".quebec",
".fhv.se",".org.gg",".net.gg",".gov.it",".pvt.ge",".net.kn",".org.kn",".career",".net.ge",".edu.kn",".mil.ge",".org.ge",".gov.kn",".gov.ge",
".org.se",".edu.ge",".com.ba",".com.kp",".edu.kp",".com.ge",".gov.kp",".camera",".org.kp",".com.cu",".edu.cu",".org.cu",".net.cu",".gov.cu",
".inf.cu",".com.sg",".net.sg",".org.sg",".gov.sg",".edu.sg",".per.sg",".com.cw",".com.sh",".net.sh",".gov.sh",".org.sh",".mil.sh",".rep.kp",
".broker",".edu.cw",".cci.fr",".com.sl",".net.sl",".edu.sl",".gov.sl",".org.sl",".bostik",".tra.kp",".art.sn",".com.sn",".edu.sn",".edu.it",
".org.sn",".net.cw",".org.cw",".gov.cx",".com.so",".net.so",".org.so",".abr.it",".ru.com",".qc.com",".com.st",".no.com",".edu.st",".biz.cy",
".gov.st",".mil.st",".net.st",".org.st",".com.cy",".gov.cy",".ltd.cy",".blanco",".bas.it",".kr.com",".net.cy",".org.cy",".mil.kr",".bharti",
".pro.cy",".berlin",".cal.it",".jp.net",".com.dm",".net.dm",".org.dm",".edu.dm",".gov.dm",".bayern",".art.do",".com.do",".edu.do",".nov.su",
".gob.do",".cam.it",".gov.do",".spb.su",".mil.do",".hu.net",".net.do",".author",".hu.com",".org.do",".sld.do",".prd.fr",".com.sv",".edu.sv",
".gob.sv",".org.sv",".red.sv",".nom.fr",".gov.sx",".web.do",".edu.sy",".gov.sy",".net.sy",".mil.sy",".com.sy",".org.sy",".com.fr",".gb.net",
".biz.bb",".org.sz",".com.dz",".net.et",".emr.it",".aramco",".biz.et",".edu.et",".fvg.it",".laz.it",".gb.com",".lig.it",".com.bb",".net.th",
".edu.bb",".org.et",".gov.bb",".biz.tj",".eu.com",".com.tj",".edu.tj",".lom.it",".gov.tj",".int.tj",".mil.tj",".net.bb",".net.tj",".nic.tj",
".org.tj",".org.dz",".web.tj",".gov.et",".com.et",".gov.tl",".edu.es",".com.tm",".org.bb",".org.tm",".net.tm",".nom.tm",".gov.tm",".mil.tm",
".edu.tm",".gob.es",".com.tn",".ens.tn",".fin.tn",".gov.tn",".ind.tn",".net.dz",".nat.tn",".net.tn",".org.tn",".anquan",".de.com",".pictet",
".gov.dz",".alstom",".rns.tn",".rnu.tn",".alsace",".edu.dz",".alipay",".airtel",".org.es",".com.to",".gov.to",".net.to",".org.to",".edu.to",
".mil.to",".nom.es",".com.es",".com.tr",".airbus",".biz.tr",".net.tr",".org.tr",".web.tr",".gen.tr",".com.se",".edu.ky",".gov.ky",".bbs.tr",
".pol.dz",".tel.tr",".gov.tr",".bel.tr",".pol.tr",".mil.tr",".k12.tr",".edu.tr",".kep.tr",".com.ky",".art.dz",".travel",".sci.eg",".org.ky",
".com.tt",".org.tt",".net.tt",".biz.tt",".agency",".pro.tt",".int.tt",".africa",".com.ec",".net.ky",".com.de",".net.ec",".fin.ec",".org.kz",
".gov.tt",".edu.tt",".org.eg",".net.eg",".edu.tw",".gov.tw",".mil.tw",".com.tw",".net.tw",".org.tw",".idv.tw",".active",".k12.ec",".med.ec",
".pro.ec",".edu.kz",".net.kz",".gov.kz",".abbvie",".abbott",".mil.kz",".mil.tz",".org.ec",".com.kz",".piaget",".int.la",".net.la",".mil.eg",
".com.ua",".edu.ua",".gov.ua",".physio",".net.ua",".org.ua",".abarth",".edu.ec",".gov.ec",".web.za",".edu.la",".org.za",".gov.la",".per.la",
".com.la",".nom.za",".org.la",".org.hu",".nis.za",".ngo.za",".net.za",".mil.za",".com.lb",".edu.lb",".law.za",".gov.lb",".gov.za",".edu.za",
".net.lb",".alt.za",".org.lb",".gob.ec",".mil.ec",".photos",".com.lc",".edu.ws",".net.lc",".mar.it",".gov.ws",".org.lc",".edu.lc",".org.ws",
".net.ws",".gov.lc",".com.ws",".cn.com",".edu.ee",".gov.ee",".org.vu",".net.vu",".gov.lk",".edu.vu",".com.vu",".pro.vn",".sch.lk",".net.lk",
".biz.vn",".int.lk",".com.lk",".int.vn",".org.lk",".gov.vn",".edu.lk",".edu.vn",".org.vn",".net.vn",".ngo.lk",".com.vn",".lib.ee",".org.vi",
".net.vi",".k12.vi",".com.vi",".soc.lk",".web.lk",".gov.eg",".ltd.lk",".gov.bf",".grp.lk",".com.bh",".com.ar",".edu.bh",".com.ug",".org.ug",
".eun.eg",".com.lr",".edu.lr",".gov.uk",".ltd.uk",".gov.lr",".net.uk",".nhs.uk",".org.uk",".plc.uk",".org.lr",".edu.eg",".dni.us",".fed.us",
".isa.us",".med.ee",".nsn.us",".com.eg",".com.uy",".edu.uy",".gub.uy",".mil.uy",".net.uy",".org.uy",".fie.ee",".net.lr",".com.uz",".net.uz",
".org.uz",".org.ee",".aip.ee",".com.vc",".kitchen",".academy",".trading",".tickets",".theatre",".systems",".surgery",".singles",".science",
".booking",".rentals",".brother",".recipes",".capital",".caravan",".pioneer",".citadel",".college",".cologne",".company",".contact",".cooking",
".country",".coupons",".courses",".organic",".cruises",".domains",".network",".exposed",".express",".farmers",".fashion",".markets",".finance",
".fishing",".fitness",".flights",".florist",".flowers",".zuerich",".youtube",".winners",".windows",".whoswho",".wedding",".website",".weather",
".watches",".guitars",".hamburg",".hangout",".holiday",".hoteles",".hosting",".gallery",".genting",".delivery",".property",".catering",".engineer",
".software",".esurance",".mortgage",".exchange",".plumbing",".feedback",".pictures",".democrat",".builders",".business",".ventures",".diamonds",
".uconnect",".discount",".discover",".capetown",".download",".graphics",".guardian",".broadway",".supplies",".brussels",".holdings",".observer",
".budapest",".attorney",".cleaning",".training",".pharmacy",".clothing",".football",".showtime",".lighting",".telecity",".services",".computer",
".partners",".security",".amsterdam",".homegoods",".police.uk",".analytics",".institute",".insurance",".barcelona",".solutions",".lancaster",
".frontdoor",".lifestyle",".financial",".marketing",".marshalls",".melbourne",".microsoft",".accenture",".montblanc",".education",".community",
".directory",".university",".properties",".protection",".accountant",".republican",".restaurant",".consulting",".nationwide",".eurovision",
".technology",".africa.com",".healthcare",".industries",".immobilien",".supersport",".associates",".apartments",".swiftcover",".foundation",
".schaeffler",".rightathome",".contractors",".blockbuster",".motorcycles",".investments",".photography",".enterprises",".engineering",
".blackfriday",".theguardian",".productions",".progressive",".lamborghini",".accountants",".travelersinsurance"};



        /// <summary>
        /// Memo for RemoveTLDandAnySubdomains, keyed by the input with any trailing slash removed.
        /// It is unbounded and grows by one entry per distinct matching input.
        /// </summary>
        Dictionary<string, string> RemoveTLDandAnySubdomainsCache = new Dictionary<string, string>();
        /// <summary>
        /// Memo for RemoveAnySubdomains, keyed by the exact host string. Only inputs that match a
        /// suffix are stored, and entries are never removed, so unmatched inputs are scanned again
        /// on every call.
        /// </summary>
        Dictionary<string, string> RemoveAnySubdomainsCache = new Dictionary<string, string>();


        public string RemoveAnySubdomains(string source)
        {
            if (RemoveAnySubdomainsCache.ContainsKey(source))
            {
                return RemoveAnySubdomainsCache[source];
            }



            try
            {
                foreach (string s in topLevelDomains)
                {
                    // GetLastCharactersFromString returns the whole host when the entry is at
                    // least as long as it, so a host shorter than an entry simply compares
                    // unequal.
                    if (GetLastCharactersFromString(source, s.Length) == s)
                    {
                        string[] subdomains = source.Substring(0, source.Length - s.Length).Split(".".ToCharArray());

                        // Add is used rather than the indexer. A key already present would throw,
                        // and the catch below would then return the input unchanged.
                        RemoveAnySubdomainsCache.Add(source, subdomains[subdomains.Length - 1] + s);

                        return (subdomains[subdomains.Length - 1] + s);
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception inside the loop returns the input as it was.
                return source;
            }

            return source;
        }

        /// <summary>
        /// Returns the last tail_length characters, or the whole string when it has that many or
        /// fewer. ("example.com", 4) gives ".com"; ("uk", 3) gives "uk".
        /// </summary>
        public string GetLastCharactersFromString(string source, int tail_length)
        {
            if (tail_length >= source.Length)
            {
                return source;
            }


            return source.Substring(source.Length - tail_length);

        }

        /// <summary>
        /// Treats a domain as live when a DNS lookup for it succeeds. Any failure, whether an
        /// unknown host, a resolver error or an invalid name, returns false, so "not live" also
        /// covers transient lookup problems. GetHostEntry blocks until DNS answers or gives up.
        /// </summary>
        public bool isDomainLive(string externalDomain)
        {
            try
            {
                System.Net.Dns.GetHostEntry(externalDomain);
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }



        public string RemoveTLDandAnySubdomains(string source)
        {
            if (RemoveTLDandAnySubdomainsCache.ContainsKey(source))
            {
                return RemoveTLDandAnySubdomainsCache[source];
            }

            try
            {
                if (source[source.Length - 1] == '/')
                {
                    source = source.Remove(source.Length - 1);
                }
                foreach (string s in topLevelDomains)
                {
                    if (GetLastCharactersFromString(source, s.Length) == s)
                    {
                        string[] subdomains = source.Substring(0, source.Length - s.Length).Split(".".ToCharArray());

                        // Assigned through the indexer, so a repeated key overwrites instead of
                        // throwing.
                        RemoveTLDandAnySubdomainsCache[source] = subdomains[subdomains.Length - 1];
                        return (subdomains[subdomains.Length - 1]);
                    }
                }
            }
            catch (Exception e)
            {
                return source;
            }

            return source;
        }

        /// <summary>
        /// Says whether the name ends in any listed suffix, ignoring the input's case. Only the
        /// ending text is checked: "example.com" passes, and "localhost" fails. A null source
        /// throws inside the try and returns false.
        /// </summary>
        public bool DoesDomainHaveValidTLD(string source)
        {
            try
            {
                foreach (string s in topLevelDomainsReversed)
                {
                    if (source.ToLower().EndsWith(s))
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception e)
            {
                return false;
            }

        }

        /// <summary>
        /// Returns the longest known suffix with its leading dot, for example ".co.uk" for
        /// "example.co.uk". Returns null when nothing matches or the input is null.
        /// </summary>
        public string ExtractTLDFromDomain(string source)
        {
            try
            {
                foreach (string s in topLevelDomains)
                {
                    // Same first-match scan as RemoveAnySubdomains, but the input is lowercased,
                    // so "Example.CO.UK" still yields ".co.uk". The value returned is the table
                    // entry itself, so it is always lowercase.
                    if (source.ToLower().EndsWith(s))
                    {
                        return s;
                    }
                }
                return null;
            }
            catch (Exception e)
            {
                return null;
            }

        }


        /// <summary>
        /// Turns an href value into an absolute URL, or returns null to drop it. domain and scheme
        /// are the host and scheme of currentURL, such as "example.com" and "https". Links that
        /// already have a host come back unchanged; empty links and links equal to the bare host
        /// are dropped. Any exception gives null.
        /// </summary>
        public string makeSureLinkIsCrawlable(string currentURL, string link, string domain, string scheme)
        {

            try
            {
                if (link.Length == 0)
                {
                    return null;
                }

                string websiteDomain = scheme + "://" + domain;


                if (link.Substring(0, 1) == domain)
                {
                    return null;
                }



                if (link == domain)
                {
                    return null;
                }

                try
                {
                    // A link that parses as absolute and has a host is returned as given, without
                    // being joined to the current page.
                    Uri linkUri = new Uri(link);

                    if (linkUri.Host.Length > 0)
                    {
                        return link;
                    }
                }
                catch (Exception e)
                {

                }

                // Links without "../" that start with "/" are joined to the site root. The others,
                // "../", "./" and plain page-relative links alike, are joined to the current page.
                if (link.Contains("../") == false && link[0] == '/')
                {
                    return websiteDomain + link;
                }
                else
                {
                    try
                    {
                        Uri BaseURL = new Uri(currentURL, UriKind.Absolute);
                        Uri RelativeURL = new Uri(link, UriKind.Relative);

                        return (new Uri(BaseURL, RelativeURL).ToString());
                    }
                    catch (Exception e)
                    {
                        // A currentURL that is not absolute, or a link that cannot be a relative
                        // URI, makes one of these constructors throw, and the link is dropped.
                        return null;
                    }
                }
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Decides whether an href is worth fetching as a page. It rejects non-web schemes, links
        /// that carry a fragment, '@', braces, brackets, semicolons or spaces, and links whose last
        /// path segment ends in a listed non-page extension. Everything else counts as a page,
        /// including ".php", ".aspx" and paths with no extension. A null url throws inside the try
        /// and returns false.
        /// </summary>
        public bool isItAHtmlFile(string url)
        {
            try
            {
                string urlEnding = url.Split("/".ToCharArray()).Last().ToLower();


                // These are prefix tests on that segment, each guarded by a length check so
                // Substring never reads past its end. The "java" prefix covers "javascript:"
                // links.
                if (urlEnding.Length >= 5 && urlEnding.Substring(0, 5) == "skype")
                {
                    return false;
                }

                if (urlEnding.Length >= 3 && urlEnding.Substring(0, 3) == "tel")
                {
                    return false;
                }

                if (urlEnding.Length >= 4 && urlEnding.Substring(0, 4) == "java")
                {
                    return false;
                }

                if (urlEnding.Length >= 6 && urlEnding.Substring(0, 6) == "mailto")
                {
                    return false;
                }

                if (urlEnding.Length >= 5 && urlEnding.Substring(0, 5) == "file:")
                {
                    return false;
                }

                if (urlEnding.Length >= 8 && urlEnding.Substring(0, 8) == "bitcoin:")
                {
                    return false;
                }

                // These tests look at the whole link, for schemes whose text may not be at the
                // start of the last segment.
                if (url.Contains("whatsapp://"))
                {
                    return false;
                }

                if (url.Contains("mailto"))
                {
                    return false;
                }



                // These character checks run only for links longer than one character. A lone "#"
                // is still caught by the fragment test below.
                if (url.Length > 1)
                {
                    if (url.Contains("{"))
                    {
                        return false;
                    }

                    if (url.Contains("}"))
                    {
                        return false;
                    }

                    if (url.Contains("["))
                    {
                        return false;
                    }

                    if (url.Contains("]"))
                    {
                        return false;
                    }

                    if (url.Contains(";"))
                    {
                        return false;
                    }

                    if (url.Contains(" "))
                    {
                        return false;
                    }
                }

                // Rejects every link with a fragment, including "page.html#top", not only a bare
                // "#".
                if (url.Contains("#"))
                {
                    return false;
                }

                if (url.Contains("@"))
                {
                    return false;
                }


                // This is the text after the last dot in the segment, or the whole segment when it
                // has no dot: "logo.png" gives "png" and "about" gives "about". Everything after
                // that dot is compared as it stands, a query string included.
                string extension = urlEnding.Split(".".ToCharArray()).Last();

                // The array is built on each call and only tested for membership, so repeated
                // entries in it make no difference.
                if (new string[] { "aiff", "arj", "asf", "asx", "au", "avi", "bmp", "cab", "cdf", "cdr", "cfm", "class", "cmx", "css", "csv", "dll", "doc", "exe", "gif", "gz", "gzip", "hqx", "htx", "idc", "img", "jar", "java", "jpeg", "js",
  "la", "lma", "midi", "vrml",
"wav", "xml", "xbm", "tif", "wri", "wrl", "tiff", "txt", "qt", "tga",  "mp2", "rtf", "mp3", "rm",   "pcx", "reg", "pdf", "ram", "ra", "ps", "ppm", "pov", "png", "mpeg", "mpg",  "mov", "mid", "jpg", "au", "bin", "doc", "exe", "gif", "gz", "hqx",  "image", "jpg", "jpeg", "jfif",  "mpg",
   "mpeg", "mov", "qt",  "movie", "moov", "pdf", "ps", "sit", "sea", "tar", "tiff", "tif", "txt", "uu", "uue", "wav", "z", "zip", "7zip", "rar", "ico", "fav" }.Contains(extension))
                {
                    return false;
                }

                // An empty string also gets here and counts as a page.
                return true;
            }
            catch (Exception e)
            {
                return false;
            }



        }

        /// <summary>
        /// Fetches one URL through the shared HttpClient. It fills a URLDownloadResult with the
        /// final address, headers, status code, decoded HTML and elapsed seconds. Network failures
        /// are caught and reported through error and errorType rather than thrown. A redirect is
        /// accepted when the final host equals the requested one, or when both reduce to the same
        /// registrable name. Otherwise the page is reported as an error, and its body is not read.
        /// </summary>
        public URLDownloadResult downloadFullURL(string websiteURL)
        {

            if (websiteURL.StartsWith("http") == false)
            {
                websiteURL = "http://" + websiteURL;
            }



            URLDownloadResult result = new URLDownloadResult();
            // Records the address as requested, after the prefix is added, so it can be compared
            // with directedTo.
            result.URLBeforeRedirect = websiteURL;


            // Runs before the stopwatch starts, so any time spent waiting here is not counted in
            // downloadTime.
            CrawlConnectionManager.CanWeSentRequestYet();

            string html;






            // Created up front, so res is never null in the catch blocks that read it when
            // GetAsync throws.
            HttpResponseMessage res = new HttpResponseMessage();


            System.Diagnostics.Stopwatch st = new System.Diagnostics.Stopwatch();
            st.Start();



            try
            {

                // Blocks on the task. With the default completion option, GetAsync finishes only
                // after the response content has been buffered.
                res = HttpClientStaticDownloader.Client.GetAsync(websiteURL).Result;


                // This holds only the response headers; content headers such as Content-Type live
                // on res.Content.Headers and are not included.
                result.HttpHeaderText = res.Headers.ToString();

                try
                {
                    // When the handler follows redirects it updates RequestMessage to the last
                    // request, so this is the address that finally answered.
                    result.directedTo = res.RequestMessage.RequestUri.ToString();

                    Uri finalUri = new Uri(result.directedTo);
                    Uri requestedUri = new Uri(websiteURL);

                    if (requestedUri.Host != finalUri.Host && RemoveAnySubdomains(requestedUri.Host) != RemoveAnySubdomains(finalUri.Host))
                    {
                        result.errorType = "redirected out of crawled domain";
                        result.error = true;
                        result.httpCode = ((int)res.StatusCode).ToString();
                        st.Stop();
                        result.downloadTime = st.Elapsed.TotalSeconds;
                        return result;
                    }
                }
                catch (Exception e)
                {
                    // If the final address cannot be read or parsed, the requested address becomes
                    // directedTo and serves as the base for link resolution.
                    result.directedTo = websiteURL;
                }



                // IsSuccessStatusCode is true only for 2xx; every other final status goes to the
                // else branch.
                if (res.IsSuccessStatusCode == true)
                {
                    html = res.Content.ReadAsStringAsync().Result;

                    result.httpCode = ((int)res.StatusCode).ToString();
                    // Entities are decoded so hrefs such as "a?x=1&amp;y=2" become usable URLs
                    // before the regexes run.
                    result.html = HttpUtility.HtmlDecode(html);
                    st.Stop();
                    // downloadTime runs from just before the request until the body has been read
                    // and decoded, in seconds.
                    result.downloadTime = st.Elapsed.TotalSeconds;
                    return result;
                }
                else
                {
                    // The body is kept, so that conditions on an error page's code can match it.
                    result.html = HttpUtility.HtmlDecode(res.Content.ReadAsStringAsync().Result);
                    // errorType carries the numeric status, such as "404" or "503", the same text
                    // as httpCode. Every non-2xx status also sets CrawlerBlocked, which
                    // PerformCheckOnURL passes on.
                    result.errorType = ((int)res.StatusCode).ToString();
                    result.httpCode = ((int)res.StatusCode).ToString();
                    result.error = true;
                    result.CrawlerBlocked = true;
                    st.Stop();
                    result.downloadTime = st.Elapsed.TotalSeconds;
                    return result;
                }
            }
            catch (WebException e)
            {
                // These read from res, which is the received response if there was one, or else
                // the object created before the request.
                result.httpCode = ((int)res.StatusCode).ToString();
                result.HttpHeaderText = res.Headers.ToString();
                result.errorType = "connection";
                result.error = true;

                st.Stop();
                result.downloadTime = st.Elapsed.TotalSeconds;
                return result;

            }
            catch (TaskCanceledException e)
            {
                // "0" marks that no HTTP status is known for this attempt.
                result.httpCode = "0";
                result.errorType = "connection";
                result.error = true;

                st.Stop();
                result.downloadTime = st.Elapsed.TotalSeconds;
                return result;

            }
            catch (Exception e)
            {
                // Catches everything else, including the AggregateException that .Result wraps
                // task failures in. errorType is "connection" for all of them, and downloadTime
                // still records how long the attempt took.
                result.httpCode = "0";
                result.errorType = "connection";
                result.error = true;

                st.Stop();
                result.downloadTime = st.Elapsed.TotalSeconds;
                return result;

            }

        }





        /// <summary>
        /// A holder with public fields for a URL, a result string and a crawled flag; it has no
        /// behaviour of its own.
        /// </summary>
        public class InternalURL
        {
            public string url;
            public string urlResult;
            public bool hasBeenCrawled;
        }

    }
}
