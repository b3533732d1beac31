// Stands in for TinCan's TinCan.ContextActivities: the activities a statement is filed under.
using System.Collections.Generic;

namespace TinCan
{
    public class ContextActivities
    {
        public List<Activity> category = new List<Activity>();
    }
}
