using System;
using System.Collections.Generic;

namespace Ver
{
    /// <summary>
    /// Client version ranges as the config files write them: ranges joined by ',', each "from~to"
    /// with both ends inclusive. An empty end is open, and a single version is a range of its own,
    /// e.g. "3.0.0~3.9.99,4.1.0~" holds 3.9.33 and 4.2.0 but not 4.0.0.
    /// </summary>
    public class Ranges
    {
        private readonly List<Ver0[]> ranges = new List<Ver0[]>();

        public Ranges(string text)
        {
            foreach (string part in text.Split(','))
            {
                string[] ends = part.Split('~');
                if (ends.Length > 2)
                {
                    throw new FormatException("Not a version range: " + part);
                }
                string from = ends[0].Trim();
                string to = ends[ends.Length - 1].Trim();
                ranges.Add(new Ver0[] { from.Length == 0 ? null : new Ver0(from), to.Length == 0 ? null : new Ver0(to) });
            }
        }

        public bool In(Ver0 version)
        {
            foreach (Ver0[] range in ranges)
            {
                if ((range[0] == null || range[0] <= version) && (range[1] == null || version <= range[1]))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
