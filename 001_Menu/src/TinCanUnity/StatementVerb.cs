/*
 * Holds a verb's URI and the display texts that are passed to a LanguageMap.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TinCanUnity
{
    public class StatementVerb
    {
        public System.Uri id;
        public Dictionary<string, string> display;
    }
}
