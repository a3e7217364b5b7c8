/*
 * Checks one downloaded page against a list of configured conditions and decides whether the page
 * counts as a match. CheckForMatches works out a true or false value for each condition and passes
 * it to Count. Count adds one to the counter when that value agrees with the condition's chosen
 * direction. The HTML-based checks parse a lowercased copy of the page through LoadLowerCase.
 * After the loop, two settings compare the counter with the number of conditions to set
 * matchFound. An exception thrown inside the loop returns the partial counter, and matchFound is
 * left false.
 */
using System;
using System.Linq;
using HtmlAgilityPack;

namespace Website_Finder
{
    public class MatchProcessor
    {
        private const string DoesMatch = "Does match";
        private const string DoesNotMatch = "Does NOT match";

        /// <summary>
        /// Each condition adds at most one to matchCounter, so the counter never exceeds the number
        /// of conditions.
        /// </summary>
        public MatchResults CheckForMatches(MatchDetails matchDetails, CrawlingDetailsObject crawlingDetailsObject, URLDownloadResult uRLDownloadResult, string domainToCrawl)
        {
            MatchResults matchResults = new MatchResults();
            // With no HTML, every condition is skipped, even ones that never read the HTML such as
            // Domain contains, and the result has a zero counter and no match.
            if (uRLDownloadResult.html == null)
            {
                return matchResults;
            }
            // A failed parse, a null URL or header field, or an empty config ends evaluation here,
            // and the settings checks below are skipped.
            try
            {
                foreach (ConditionToCheckFor condition in crawlingDetailsObject.ConditionsToCheckFor)
                {
                    // Only the exact strings "Does match" and "Does NOT match" can count, so any
                    // other direction makes its condition count nothing.
                    string whichWay = condition.ConditionWhichWay;
                    // A name that matches no case counts nothing but is still included in
                    // ConditionsToCheckFor.Count, so in all-conditions mode such a list can never
                    // produce a match.
                    switch (condition.ConditionName)
                    {
                        case "Contains HTML":
                            // Lowercasing both sides makes this a case-insensitive substring test.
                            Count(matchResults, uRLDownloadResult.html.ToLower().Contains(ConfigValue(condition).ToLower()), whichWay);
                            break;

                        case "Returns specific HTTP code":
                            // An exact string comparison, so "404" matches only a httpCode of
                            // exactly "404".
                            Count(matchResults, uRLDownloadResult.httpCode == ConfigValue(condition), whichWay);
                            break;

                        case "Returns HTTP code type":
                            {
                                // A non-numeric code throws here, and the catch below returns the
                                // partial counter.
                                int httpCode = int.Parse(uRLDownloadResult.httpCode);
                                // A null result, from an unknown category name, adds nothing in
                                // either direction.
                                bool? inCategory = IsInCodeCategory(ConfigValue(condition), httpCode);
                                if (inCategory.HasValue)
                                {
                                    Count(matchResults, inCategory.Value, whichWay);
                                }
                            }
                            break;

                        case "Has Google analyics":
                            Count(matchResults, uRLDownloadResult.html.ToLower().Contains("google-analytics.com"), whichWay);
                            break;

                        case "Meta data contains":
                            // MetaText already returns lowercase text, so only the search value is
                            // lowercased here.
                            Count(matchResults, MetaText(uRLDownloadResult.html).Contains(ConfigValue(condition).ToLower()), whichWay);
                            break;

                        case "Title tag contains":
                            {
                                // When the page has no title element, this condition counts
                                // nothing in either direction, which differs from Title tag
                                // missing.
                                HtmlNode title = LoadLowerCase(uRLDownloadResult.html).DocumentNode.SelectSingleNode("//title");
                                if (title != null)
                                {
                                    Count(matchResults, title.InnerHtml.ToLower().Contains(ConfigValue(condition).ToLower()), whichWay);
                                }
                            }
                            break;

                        case "Title tag missing":
                            {
                                HtmlNode title = LoadLowerCase(uRLDownloadResult.html).DocumentNode.SelectSingleNode("//title");
                                // True only when the parsed page has no title element at all.
                                Count(matchResults, title == null, whichWay);
                            }
                            break;

                        case "is WordPress":
                            Count(matchResults, uRLDownloadResult.html.ToLower().Contains("wp-"), whichWay);
                            break;

                        case "is Joomla":
                            Count(matchResults, uRLDownloadResult.html.ToLower().Contains("joomla! -"), whichWay);
                            break;

                        case "is Magento":
                            Count(matchResults, uRLDownloadResult.html.ToLower().Contains("skin/frontend"), whichWay);
                            break;

                        case "Domain contains":
                            // This tests the domainToCrawl argument passed in by the caller, not a
                            // field of the download result.
                            Count(matchResults, domainToCrawl.ToLower().Contains(ConfigValue(condition).ToLower()), whichWay);
                            break;

                        case "URL contains":
                            {
                                // It is enough for either the URL before redirect or the final
                                // redirect target to contain the value.
                                bool urlContains = uRLDownloadResult.URLBeforeRedirect.ToLower().Contains(ConfigValue(condition).ToLower())
                                    || uRLDownloadResult.directedTo.ToLower().Contains(ConfigValue(condition).ToLower());
                                Count(matchResults, urlContains, whichWay);
                            }
                            break;

                        case "Outbound link to domain":
                            {
                                // SelectNodes returns null when the page has no anchors, and then
                                // nothing is counted, even for "Does NOT match".
                                HtmlNodeCollection links = LoadLowerCase(uRLDownloadResult.html).DocumentNode.SelectNodes("//a");
                                if (links != null)
                                {
                                    bool linkFound = false;
                                    foreach (HtmlNode link in links)
                                    {
                                        HtmlAttribute href = link.Attributes["href"];
                                        // The loop stops at the first anchor whose href contains
                                        // the value, and anchors without an href are skipped.
                                        if (href != null && href.Value.Length > 0 && href.Value.ToLower().Contains(ConfigValue(condition).ToLower()))
                                        {
                                            linkFound = true;
                                            break;
                                        }
                                    }
                                    Count(matchResults, linkFound, whichWay);
                                }
                            }
                            break;

                        case "Page load time is over X seconds":
                            {
                                // This parses with the current culture, and a value that cannot be
                                // parsed throws into the catch below.
                                double limit = double.Parse(ConfigValue(condition));
                                // The comparisons are strict, so with a limit of 5 and a
                                // downloadTime of 5, neither direction counts.
                                if (uRLDownloadResult.downloadTime > limit && whichWay == DoesMatch)
                                {
                                    matchResults.matchCounter++;
                                }
                                if (uRLDownloadResult.downloadTime < limit && whichWay == DoesNotMatch)
                                {
                                    matchResults.matchCounter++;
                                }
                            }
                            break;

                        case "HTTP header contains":
                            // Like the other text checks, this is a case-insensitive substring
                            // test on the stored header text.
                            Count(matchResults, uRLDownloadResult.HttpHeaderText.ToLower().Contains(ConfigValue(condition).ToLower()), whichWay);
                            break;
                    }
                }
            }
            catch (Exception)
            {
                return matchResults;
            }
            // For example, three conditions and a counter of 3 give a match, while a counter of 2
            // gives none.
            if (Website_Finder.Properties.Settings.Default.AllConditionsMustBeMet && matchResults.matchCounter == crawlingDetailsObject.ConditionsToCheckFor.Count)
            {
                matchResults.matchFound = true;
            }
            // The two settings are checked separately: if both are off, matchFound stays false,
            // and if both are on, a single counted condition is enough.
            if (Website_Finder.Properties.Settings.Default.OneConditionMustBeMet && matchResults.matchCounter > 0)
            {
                matchResults.matchFound = true;
            }
            return matchResults;
        }

        private static string ConfigValue(ConditionToCheckFor condition)
        {
            // Only the first config entry is used, and First throws on an empty collection, which
            // the catch in CheckForMatches absorbs.
            return condition.ConditionConfig.First().Value;
        }

        /// <summary>
        /// The page's meta description, meta keywords and title, lowercased. The three parts are
        /// joined with no separator, so a search value can match across the end of one part and
        /// the start of the next.
        /// </summary>
        internal static string MetaText(string html)
        {
            // Parsing a lowercased copy makes the returned text lowercase and lets the attribute
            // tests match names such as "Description" in any case.
            HtmlDocument document = LoadLowerCase(html);
            string metaText = "";
            HtmlNode description = document.DocumentNode.SelectSingleNode("//meta[@name='description']");
            if (description != null)
            {
                metaText += description.Attributes["content"].Value;
            }
            HtmlNode keywords = document.DocumentNode.SelectSingleNode("//meta[@name='keywords']");
            if (keywords != null)
            {
                metaText += keywords.Attributes["content"].Value;
            }
            HtmlNode title = document.DocumentNode.SelectSingleNode("//title");
            if (title != null)
            {
                metaText += title.InnerHtml;
            }
            return metaText;
        }

        /// <summary>
        /// The whole page is lowercased, not only the tag names, so text and attribute values in
        /// the parsed document are lowercase too.
        /// </summary>
        private static HtmlDocument LoadLowerCase(string html)
        {
            HtmlDocument document = new HtmlDocument();
            document.LoadHtml(html.ToLower());
            return document;
        }

        /// <summary>
        /// Found with "Does match", or not found with "Does NOT match", adds one; the two tests
        /// exclude each other, so one call adds at most one.
        /// </summary>
        private static void Count(MatchResults matchResults, bool found, string whichWay)
        {
            if (found && whichWay == DoesMatch)
            {
                matchResults.matchCounter++;
            }
            if (!found && whichWay == DoesNotMatch)
            {
                matchResults.matchCounter++;
            }
        }

        /// <summary>
        /// The categories overlap: a code of 403 is both Error and Forbidden, and Success covers
        /// every code below 300, including 1xx codes.
        /// </summary>
        private static bool? IsInCodeCategory(string category, int httpCode)
        {
            switch (category)
            {
                case "Success":
                    return httpCode < 300;
                case "Redirect":
                    return httpCode >= 300 && httpCode < 400;
                case "Error":
                    return httpCode >= 400 && httpCode < 600;
                case "Forbidden":
                    return httpCode == 403;
                default:
                    return null;
            }
        }
    }
}
