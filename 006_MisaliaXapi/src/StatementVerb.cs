using System.Collections.Generic;

namespace Misalia.Xapi
{
    /// <summary>
    /// Verb description: uri becomes the xAPI verb id, display the labels by language.
    /// </summary>
    public class StatementVerb
    {
        public System.Uri uri;
        public Dictionary<string, string> display;
    }
}
