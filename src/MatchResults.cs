/*
 * Holds a page's count of satisfied conditions and its overall match flag.
 */
namespace Website_Finder
{
    public class MatchResults
    {
        public bool matchFound;
        public int matchCounter;
    }
}
