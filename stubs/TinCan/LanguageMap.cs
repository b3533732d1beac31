// Stands in for TinCan's TinCan.LanguageMap: text by language tag, copied from a dictionary.
using System.Collections.Generic;

namespace TinCan
{
    public class LanguageMap : Dictionary<string, string>
    {
        public LanguageMap(Dictionary<string, string> map) : base(map ?? new Dictionary<string, string>()) { }
    }
}
