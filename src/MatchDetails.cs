/*
 * Empty class; CheckForMatches takes one as a parameter without reading it.
 */
namespace Website_Finder
{
    public class MatchDetails
    {
    }
}
