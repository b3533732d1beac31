/*
 * Holds the four lists of related activities that go with an xAPI statement context, and copies
 * them deeply. A list that is null is left out of the JSON. DeepClone starts from a shallow copy
 * and then replaces each non-null list with a new list of cloned activities, so adding to,
 * removing from or editing the clone's lists never reaches the source.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Misalia.Xapi
{
    public class ContextActivities
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<Activity> parent;
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<Activity> grouping;
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<Activity> category;
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<Activity> other;

        public ContextActivities DeepClone()
        {
            // The shallow copy shares every list with the source, and a null list stays null; only
            // the non-null lists are rebuilt below.
            var newContextActivity = (ContextActivities)MemberwiseClone();
            if (parent != null)
            {
                newContextActivity.parent = parent.Select(activity => activity.DeepClone()).ToList();
            }

            if (grouping != null)
            {
                newContextActivity.grouping = grouping.Select(activity => activity.DeepClone()).ToList();
            }

            if (category != null)
            {
                newContextActivity.category = category.Select(activity => activity.DeepClone()).ToList();
            }

            if (other != null)
            {
                newContextActivity.other = other.Select(activity => activity.DeepClone()).ToList();
            }

            return newContextActivity;
        }
    }
}
