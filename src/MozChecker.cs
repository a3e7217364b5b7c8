/*
 * Fetches Moz URL metrics for a batch of URLs in one signed POST and maps the returned array onto
 * MozStats records by position. GetStatsForUrlsBatchRequest computes an expiry time and has
 * CreateHashSignature sign the stored access ID and that expiry with the stored secret key. It
 * then posts the URL list as a JSON array and blocks until the reply arrives. Any failure in the
 * request or in the mapping returns a MozStatsObjectBulk with error set and an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Net;
using System.Security.Cryptography;
using System.Net.Http;
using Newtonsoft.Json;
using System.Threading;

namespace Website_Finder
{
    class MozChecker
    {
        public MozStatsObjectBulk GetStatsForUrlsBatchRequest(List<string> websites)
        {
            string stringifiedJson = JsonConvert.SerializeObject(websites);
            // This is Unix seconds plus 300: if now is 1,000,000 seconds past 1970 UTC, Expires is
            // 1,000,300.
            int intExpires = (int)DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).TotalSeconds + 300; ///// QUERY request URL is only valid for 5 mins from generation time
            // The signed text includes this exact expiry string, so it must match the Expires
            // value placed in the URL.
            string strSignature = CreateHashSignature(Properties.Settings.Default.MozAccessID, Properties.Settings.Default.MozSecretKey, intExpires.ToString());
            string cols = "103079231520"; //bit flags of the metrics requested from the Moz API
            // The signature is appended as is because CreateHashSignature already URL-encodes it.
            string url = "http://lsapi.seomoz.com/linkscape/url-metrics/?Cols=" + cols + "&AccessID=" + Properties.Settings.Default.MozAccessID + "&Expires=" + intExpires.ToString() + "&Signature=" + strSignature;
           
            dynamic api_response = null;
            try
            {
                using (var client = new HttpClient())
                {
                    client.Timeout = new TimeSpan(0, 0, 10);
                    var content = new StringContent(stringifiedJson);
                    // Both .Result calls block the calling thread until the reply arrives or the
                    // 10-second timeout ends, and the untyped deserialize yields a dynamic JSON
                    // tree.
                    api_response = JsonConvert.DeserializeObject(client.PostAsync(url, content).Result.Content.ReadAsStringAsync().Result);
                }
            }
            catch (HttpRequestException ex)
            {
                return new MozStatsObjectBulk { error = true };
            }
            catch (WebException ex)
            {
                return new MozStatsObjectBulk { error = true };
            }
            catch (Exception ex)
            {
                return new MozStatsObjectBulk { error = true };
            }

            MozStatsObjectBulk mozStatsObjectBulk = new MozStatsObjectBulk();

            int i = 0;

            //Moz returns some numbers, but we need to work out which param is which by using knowledge of what we requested in the cols param above.
            //The order is as follows:
            //http://apiwiki.moz.com/url-metrics

            try
            {

                // Elements are paired with websites by index, so the reply must list metrics in
                // the order the URLs were sent; a conversion failure in any element discards the
                // whole batch through the catch below.
                foreach (dynamic m in api_response)
                {
                    //Create object to store stats in
                    MozStats moz_stats = new MozStats()
                    {
                      DA = m.pda,
                      PA = m.upa,
                      ueid = m.ueid,
                      umrp = m.umrp,
                    };
                    moz_stats.URL = websites[i];
                    mozStatsObjectBulk.MozStatList.Add(moz_stats);
                    i++;

                }
            }
            catch(Exception ex)
            {
                return new MozStatsObjectBulk { error = true };
            }

            return mozStatsObjectBulk;

        }
    

        public string CreateHashSignature(string strMozAccessId, string strMozSecretKey, string strTimeStamp)
        {
            // Removing the carriage return makes the separator a single line feed on every
            // platform, so the signed text is the access ID, a line feed, then the expiry.
            string StringToSign = strMozAccessId + Environment.NewLine.Replace("\r", "") + strTimeStamp;

            byte[] bytesToSign = Encoding.ASCII.GetBytes(StringToSign);

            using (HMACSHA1 hmac = new HMACSHA1(Encoding.UTF8.GetBytes(strMozSecretKey), true))
            {
                byte[] rawHmac = hmac.ComputeHash(bytesToSign);

                // Base64 can contain +, / and =, which are URL-encoded so the signature survives
                // as a query parameter.
                return HttpUtility.UrlEncode(System.Convert.ToBase64String(rawHmac));
            }
        }
    }

    public class MozStatsObjectBulk
    {
        public bool error;
        public List<MozStats> MozStatList = new List<MozStats>();
        public string errorMessage = "";
    }

    public class MozStats
    {
        public double DA;
        public double PA;
        public double ueid;
        public double umrp;
        public string URL;
        public string SearchQuery;
    }
} 
