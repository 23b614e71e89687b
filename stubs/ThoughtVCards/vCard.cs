// Stand-in for the Thought.vCards library (not served; the one served vCard package,
// FolkerKinzel.VCards, needs a package NuGet does not serve for net48): only the members the
// callers use. Reads the FN property of a vCard text, unfolding continued lines.
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace Thought.vCards
{
    public class vCard
    {
        public vCard(TextReader input)
        {
            var text = Regex.Replace(input.ReadToEnd(), "\r?\n[ \t]", "");
            foreach (var line in text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var colon = line.IndexOf(':');
                if (colon > 0 && line.Substring(0, colon).Split(';')[0].Trim().Equals("FN", StringComparison.OrdinalIgnoreCase))
                {
                    FormattedName = line.Substring(colon + 1).Replace("\\,", ",").Replace("\\;", ";").Replace("\\n", " ").Trim();
                    break;
                }
            }
        }

        public string FormattedName { get; set; }
    }
}
