// Stands in for TinCan's TinCan.Activity: an activity's IRI and definition.
using System;

namespace TinCan
{
    public class Activity
    {
        public Uri id;
        public ActivityDefinition definition;
    }
}
