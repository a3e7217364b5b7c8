/*
 * Holds a domain name together with a numeric ID.
 */
namespace Website_Finder
{
    public class MatchingDomain
    {

        public int ID { get; set; }

        public string DomainName { get; set; }






    }
}
