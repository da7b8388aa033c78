/*
 * Parses key-tab-value lines into a lookup whose indexer returns the key itself for missing
 * entries.
 */
using System.Collections.Generic;

namespace PatcherSpace
{
    public class StringTable
    {
        private readonly Dictionary<string, string> strings = new Dictionary<string, string>();

        public StringTable(string content)
        {
            foreach (string line in content.TrimStart('\xFEFF').Split('\n'))
            {
                int tab = line.IndexOf('\t');
                // The first tab splits; lines lacking a tab or a key are skipped, later duplicates
                // win, and a literal \n in the value becomes a newline.
                if (tab > 0)
                    strings[line.Substring(0, tab)] = line.Substring(tab + 1).TrimEnd('\r').Replace("\\n", "\n");
            }
        }

        public string this[string key]
        {
            get
            {
                string value;
                return strings.TryGetValue(key, out value) ? value : key;
            }
        }
    }
}
