// Stands in for TinCan's TinCan.Verb: the verb's IRI and its labels by language.
using System;

namespace TinCan
{
    public class Verb
    {
        public Uri id;
        public LanguageMap display;
    }
}
