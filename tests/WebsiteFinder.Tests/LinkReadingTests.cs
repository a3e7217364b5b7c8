/*
 * Tests the link and domain helpers of Checker, InputChecker and HomePageChecker on fixed strings,
 * with no network. One group covers how links are read from HTML: collecting internal links,
 * reducing other hosts to registrable domains, and resolving relative links. Another covers the
 * page-versus-file filter and input checks on website lists and search queries. A last group
 * covers trimming a website to its host. Each test compares the result with an exact expected
 * value.
 */
using System.Linq;
using Website_Finder;
using Xunit;

namespace WebsiteFinder.Tests
{
    public class LinkReadingTests
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so this Checker is never shared
        /// between tests.
        /// </summary>
        private readonly Checker Checker = new Checker();

        [Fact]
        public void FindInternalUrlsKeepsPagesOfTheCrawledHost()
        {
            // The anchors are an absolute internal page, a single-quoted relative page, a
            // parent-relative path, another host, the root "/", an image, a mailto link and a
            // fragment link; only the first three are expected back.
            string html = "<a href=\"http://www.site.com/about\">a</a> <a href='contact.html'>c</a> <a href=\"../up/page\">u</a>"
                + " <a href=\"http://other.com/x\">o</a> <a href=\"/\">r</a> <a href=\"http://www.site.com/logo.png\">i</a>"
                + " <a href=\"mailto:me@site.com\">m</a> <a href=\"http://www.site.com/page#top\">f</a>";

            var links = Checker.findInternalUrls("http://www.site.com/dir/index.html", html, "www.site.com");

            // Results keep the order of the anchors. "contact.html" resolves against the directory
            // of index.html, giving /dir/contact.html, and "../up/page" climbs from /dir/ to
            // /up/page.
            Assert.Equal(new[] { "http://www.site.com/about", "http://www.site.com/dir/contact.html", "http://www.site.com/up/page" },
                links.Select(link => link.destinationURL).ToArray());
            // Every link records the page it was found on as its source.
            Assert.All(links, link => Assert.Equal("http://www.site.com/dir/index.html", link.sourceURL));
            // Null HTML yields an empty result, not an exception.
            Assert.Empty(Checker.findInternalUrls("http://www.site.com/", null, "www.site.com"));
        }

        [Fact]
        public void FindExternalUrlsGivesTheRegistrableDomainsOfOtherHosts()
        {
            // blog.Example.co.uk and shop.example.co.uk differ in case and subdomain but reduce to
            // one domain. The protocol-relative //cdn.other.com counts as external, while
            // sub.site.com belongs to the crawled domain. a.bc, the unknown TLD and the relative
            // link are all dropped.
            string html = "<a href=\"http://blog.Example.co.uk/post\">b</a> <a href=\"https://shop.example.co.uk/\">s</a>"
                + " <a href=\"//cdn.other.com/x\">c</a> <a href=\"http://www.site.com/about\">own</a> <a href=\"http://sub.site.com/\">own sub</a>"
                + " <a href=\"http://a.bc\">short</a> <a href=\"http://host.notatld/\">bad tld</a> <a href=\"/relative\">rel</a>";

            var domains = Checker.findExternalUrls("http://site.com/", html, "site.com");

            // Only two domains come back, lowercased, with example.co.uk listed once, in order of
            // first appearance.
            Assert.Equal(new[] { "example.co.uk", "other.com" }, domains.ToArray());
            Assert.Empty(Checker.findExternalUrls("http://site.com/", null, "site.com"));
        }

        [Fact]
        public void DomainRules()
        {
            // With a two-label suffix such as .co.uk, the label before the suffix is kept, so
            // a.b.example.co.uk gives example.co.uk. A single-label name such as localhost comes
            // back unchanged.
            Assert.Equal("example.co.uk", Checker.RemoveAnySubdomains("a.b.example.co.uk"));
            Assert.Equal("example.com", Checker.RemoveAnySubdomains("www.example.com"));
            Assert.Equal("localhost", Checker.RemoveAnySubdomains("localhost"));

            // The TLD check ignores case and returns false for null.
            Assert.True(Checker.DoesDomainHaveValidTLD("Example.COM"));
            Assert.False(Checker.DoesDomainHaveValidTLD("example.notatld"));
            Assert.False(Checker.DoesDomainHaveValidTLD(null));

            // The extracted TLD keeps its leading dot and spans the whole multi-label suffix.
            Assert.Equal(".co.uk", Checker.ExtractTLDFromDomain("shop.example.co.uk"));
        }

        /// <summary>
        /// The extension check ignores case (.JPG) and goes by the last extension (.tar.gz).
        /// Non-http schemes, fragments, spaces and braces each rule a URL out.
        /// </summary>
        [Theory]
        [InlineData("http://site.com/about", true)]
        [InlineData("page.html", true)]
        [InlineData("http://site.com/photo.JPG", false)]
        [InlineData("http://site.com/file.tar.gz", false)]
        [InlineData("mailto:me@site.com", false)]
        [InlineData("tel:12345", false)]
        [InlineData("javascript:void(0)", false)]
        [InlineData("http://site.com/page#top", false)]
        [InlineData("http://site.com/a b", false)]
        [InlineData("http://site.com/{x}", false)]
        public void IsItAHtmlFile(string url, bool isPage)
        {
            Assert.Equal(isPage, Checker.isItAHtmlFile(url));
        }

        [Theory]
        [InlineData("contact.html", "http://site.com/dir/sub/contact.html")]
        [InlineData("./contact.html", "http://site.com/dir/sub/contact.html")]
        [InlineData("./", "http://site.com/dir/sub/")]
        [InlineData("../up.html", "http://site.com/dir/up.html")]
        [InlineData("http://other.com/x", "http://other.com/x")]
        [InlineData("", null)]
        public void MakeSureLinkIsCrawlable(string link, string expected)
        {
            Assert.Equal(expected, Checker.makeSureLinkIsCrawlable("http://site.com/dir/sub/page.html", link, "site.com", "http"));
        }

        [Fact]
        public void InputChecks()
        {
            // Entries are trimmed, and empty or whitespace-only ones are dropped, keeping the
            // original order.
            Assert.Equal(new[] { "example.com", "b.com" }, InputChecker.CleanWebsiteList(new[] { "  example.com ", "", "   ", "b.com" }));

            // A domain is accepted with or without scheme, subdomain or path, or as an IP with a
            // port. A single bad entry or an ftp scheme fails the whole list, and an empty list
            // fails too.
            Assert.True(InputChecker.CheckInputDomainsAreValid(new[] { "example.com", "https://www.example.co.uk/page", "127.0.0.1:8080" }));
            Assert.False(InputChecker.CheckInputDomainsAreValid(new[] { "example.com", "not a domain" }));
            Assert.False(InputChecker.CheckInputDomainsAreValid(new[] { "ftp://example.com" }));
            Assert.False(InputChecker.CheckInputDomainsAreValid(new string[0]));

            // Passes when any line has non-whitespace text, even after blank lines.
            Assert.True(InputChecker.CheckSearchQueriesAreEntered("\r\n  \r\nblue widgets"));
            Assert.False(InputChecker.CheckSearchQueriesAreEntered(" \r\n\t"));
        }

        /// <summary>
        /// Scheme, path and query are stripped. The :443 of the https address is dropped, while
        /// :8080 on the schemeless IP stays.
        /// </summary>
        [Theory]
        [InlineData("http://www.example.com/a/b?c=1", "www.example.com")]
        [InlineData("https://example.com:443/x", "example.com")]
        [InlineData("127.0.0.1:8080/x", "127.0.0.1:8080")]
        [InlineData("example.com", "example.com")]
        public void TrimToHost(string website, string host)
        {
            Assert.Equal(host, new HomePageChecker().TrimToHost(website));
        }
    }
}
