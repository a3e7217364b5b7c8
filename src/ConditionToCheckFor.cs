/*
 * Holds one condition with an ID, a name, a ConditionWhichWay string and an ordered list of string
 * key/value settings.
 */
using System;
using System.Collections.Generic;

namespace Website_Finder
{
    public class ConditionToCheckFor
    { 
        public int ID { get; set; }
        public string ConditionName { get; set; }
        public string ConditionWhichWay { get; set; }



        public List<KeyValuePair<String, String>> ConditionConfig = new List<KeyValuePair<String, String>>();
    }
}
