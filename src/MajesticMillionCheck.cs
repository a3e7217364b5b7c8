using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Website_Finder
{
    /// <summary>
    /// The Majestic Million list of top domains, held in memory so that crawls can skip the sites
    /// that are too big to be of interest.
    /// </summary>
    public static class MajesticMillionCheck
    {
        private static HashSet<string> TopMillionDomains = new HashSet<string>();

        /// <summary>
        /// Reads majestic_million.csv from the program's folder: a header line, then one domain a
        /// line in the third column. A missing file leaves the list empty.
        /// </summary>
        public static void LoadOffDiskIntoMemory()
        {
            string FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "majestic_million.csv");
            HashSet<string> domains = new HashSet<string>();

            if (File.Exists(FileName))
            {
                foreach (string line in File.ReadLines(FileName).Skip(1))
                {
                    string[] columns = line.Split(',');
                    if (columns.Length > 2)
                    {
                        domains.Add(columns[2].Trim().ToLower());
                    }
                }
            }
            TopMillionDomains = domains;
        }

        public static bool IsDomainInTopMillion(string domain)
        {
            return TopMillionDomains.Contains(domain.ToLower());
        }
    }
}
