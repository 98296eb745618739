/*
 * Parses an ampersand-separated list of key=value pairs into one overall Apollo version string and
 * a dictionary of per-component versions.
 */
using System;
using System.Collections.Generic;

namespace Apollo
{
    public class ApolloVersions
    {
        private string apolloVersion;
        private Dictionary<string, string> componentVersions = new Dictionary<string, string>();

        public string ApolloVersion
        {
            get { return this.apolloVersion; }
        }

        public Dictionary<string, string> ComponentVersions
        {
            get { return this.componentVersions; }
        }

        public ApolloVersions() {}

        /// <summary>
        /// For example, "Apollo_VER=1.2&amp;net=3" sets ApolloVersion to "1.2" and adds net mapped
        /// to "3". Items without '=' are skipped, and only the text between the first and second
        /// '=' becomes the value.
        /// </summary>
        public ApolloVersions FromString(string src)
        {
            string[] items = src.Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries);

            foreach (string item in items)
            {
                string[] kvs = item.Split(new char[] { '=' });
                if (kvs.Length > 1)
                {
                    if (kvs[0].CompareTo("Apollo_VER") == 0)
                    {
                        this.apolloVersion = kvs[1];
                    }
                    else
                    {
                        // Dictionary.Add throws ArgumentException on a key already present, so a
                        // repeated component name, or a second call on the same instance, stops
                        // the parse.
                        this.componentVersions.Add(kvs[0], kvs[1]);
                    }
                }
            }
            return this;
        }

        public void Dump()
        {
            foreach (KeyValuePair<string, string> kv in this.ComponentVersions)
            {
            }
        }
    }
}
