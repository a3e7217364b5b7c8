/*
 * Runs MatchProcessor.CheckForMatches on one fixed page and download record, with one or more
 * conditions, and reads only matchFound. Each condition kind is tried both as "Does match" and
 * "Does NOT match", so the two directions are checked to be exact opposites. How several
 * conditions combine depends on flags in the static Settings.Default. The constructor reloads
 * those settings before each test, so a flag switched in one test does not carry into the next.
 */
using System.Collections.Generic;
using Website_Finder;
using Xunit;

namespace WebsiteFinder.Tests
{
    public class MatchProcessorTests
    {
        /// <summary>
        /// The page holds every marker the conditions look for: a title, a meta description, an
        /// outbound link to partner.example.org, and the text wp-content and google-analytics.com
        /// in the body.
        /// </summary>
        private const string Page = "<html><head><title>Blue Widgets</title><meta name=\"description\" content=\"Cheap widgets\"></head>"
            + "<body><a href=\"http://partner.example.org/x\">p</a> wp-content google-analytics.com</body></html>";

        public MatchProcessorTests()
        {
            // Reload discards in-memory changes such as the flags set in
            // AllConditionsMustBeMetAgainstOneConditionMustBeMet.
            Website_Finder.Properties.Settings.Default.Reload();
        }

        /// <summary>
        /// Header text, redirect addresses and the 2.5-second download time are fixed; only the
        /// HTML and the HTTP code vary between tests.
        /// </summary>
        private static URLDownloadResult Download(string html, string httpCode = "200")
        {
            return new URLDownloadResult
            {
                html = html, httpCode = httpCode, HttpHeaderText = "X-Powered-By: PHP",
                URLBeforeRedirect = "http://shop.example.com", directedTo = "http://shop.example.com/final", downloadTime = 2.5
            };
        }

        /// <summary>
        /// Config is stored under the key "value" only when given, since kinds such as "is
        /// WordPress" take none.
        /// </summary>
        private static ConditionToCheckFor Condition(string name, string whichWay, string config = null)
        {
            ConditionToCheckFor condition = new ConditionToCheckFor { ConditionName = name, ConditionWhichWay = whichWay };
            if (config != null) condition.ConditionConfig.Add(new KeyValuePair<string, string>("value", config));
            return condition;
        }

        /// <summary>
        /// A fresh MatchDetails is used each time, so no result from an earlier call is carried
        /// over.
        /// </summary>
        private static bool Matches(URLDownloadResult page, params ConditionToCheckFor[] conditions)
        {
            CrawlingDetailsObject details = new CrawlingDetailsObject { ConditionsToCheckFor = new List<ConditionToCheckFor>(conditions) };
            return new MatchProcessor().CheckForMatches(new MatchDetails(), details, page, "http://shop.example.com").matchFound;
        }

        /// <summary>
        /// Worked cases: "WP-CONTENT" finds the lowercase wp-content, so the HTML search ignores
        /// case. A load time of 2.5 is over 1 but not over 5. "URL contains /final" sees the
        /// redirect target, not the address before the redirect. "Title tag missing" is false
        /// because the page has a title.
        /// </summary>
        [Theory]
        [InlineData("Contains HTML", "WP-CONTENT", true)]
        [InlineData("Contains HTML", "joomla", false)]
        [InlineData("Returns specific HTTP code", "200", true)]
        [InlineData("Returns specific HTTP code", "404", false)]
        [InlineData("Has Google analyics", null, true)]
        [InlineData("Meta data contains", "Cheap", true)]
        [InlineData("Meta data contains", "expensive", false)]
        [InlineData("Title tag contains", "widgets", true)]
        [InlineData("Title tag missing", null, false)]
        [InlineData("is WordPress", null, true)]
        [InlineData("is Joomla", null, false)]
        [InlineData("is Magento", null, false)]
        [InlineData("Domain contains", "SHOP", true)]
        [InlineData("URL contains", "/final", true)]
        [InlineData("Outbound link to domain", "partner.example.org", true)]
        [InlineData("Outbound link to domain", "other.example.org", false)]
        [InlineData("Page load time is over X seconds", "1", true)]
        [InlineData("Page load time is over X seconds", "5", false)]
        [InlineData("HTTP header contains", "x-powered-by", true)]
        public void EachConditionKindMatchesOneWayOnly(string name, string config, bool onThePage)
        {
            Assert.Equal(onThePage, Matches(Download(Page), Condition(name, "Does match", config)));
            Assert.Equal(!onThePage, Matches(Download(Page), Condition(name, "Does NOT match", config)));
        }

        /// <summary>
        /// Under default settings, one met condition plus a met title condition passes, while met
        /// plus notMet fails. With one-condition mode on, met plus notMet passes, but notMet alone
        /// still fails.
        /// </summary>
        [Fact]
        public void AllConditionsMustBeMetAgainstOneConditionMustBeMet()
        {
            ConditionToCheckFor met = Condition("is WordPress", "Does match");
            ConditionToCheckFor notMet = Condition("is Joomla", "Does match");

            Assert.True(Matches(Download(Page), met, Condition("Title tag contains", "Does match", "blue")));
            Assert.False(Matches(Download(Page), met, notMet));

            Website_Finder.Properties.Settings.Default.AllConditionsMustBeMet = false;
            Website_Finder.Properties.Settings.Default.OneConditionMustBeMet = true;
            Assert.True(Matches(Download(Page), met, notMet));
            Assert.False(Matches(Download(Page), notMet));
        }

        /// <summary>
        /// Worked cases: 200 is Success but 302 is not, 301 is Redirect, both 404 and 503 are
        /// Error, and 403 is Forbidden while 404 is not.
        /// </summary>
        [Theory]
        [InlineData("200", "Success", true)]
        [InlineData("302", "Success", false)]
        [InlineData("301", "Redirect", true)]
        [InlineData("404", "Error", true)]
        [InlineData("503", "Error", true)]
        [InlineData("403", "Forbidden", true)]
        [InlineData("404", "Forbidden", false)]
        public void HttpCodeCategories(string httpCode, string category, bool inCategory)
        {
            Assert.Equal(inCategory, Matches(Download(Page, httpCode), Condition("Returns HTTP code type", "Does match", category)));
            Assert.Equal(!inCategory, Matches(Download(Page, httpCode), Condition("Returns HTTP code type", "Does NOT match", category)));
        }

        /// <summary>
        /// An unknown category such as "Teapot" matches in neither direction, so here "Does NOT
        /// match" is not the plain negation of "Does match".
        /// </summary>
        [Fact]
        public void UnknownCategoryCountsNeitherWay()
        {
            Assert.False(Matches(Download(Page), Condition("Returns HTTP code type", "Does match", "Teapot")));
            Assert.False(Matches(Download(Page), Condition("Returns HTTP code type", "Does NOT match", "Teapot")));
        }

        /// <summary>
        /// With null HTML nothing matches. This holds even for a negative condition that would
        /// otherwise hold, and for "Domain contains", which needs only the address.
        /// </summary>
        [Fact]
        public void NoHtmlIsNeverAMatch()
        {
            Assert.False(Matches(Download(null), Condition("is Joomla", "Does NOT match")));
            Assert.False(Matches(Download(null), Condition("Domain contains", "Does match", "shop")));
        }
    }
}
