// Stands in for TinCan's TinCan.Statement: an xAPI statement (actor, verb, context, timestamp).
using System;

namespace TinCan
{
    public class Statement
    {
        public Agent actor;
        public Verb verb;
        public Context context;
        public DateTime? timestamp;
    }
}
