/*
 * Pairs a URL address with a Host string.
 */
namespace Website_Finder
{
    public class URLsToCheckObject
    {
        public string URLAddress;
        public string Host;
    }
}
