// Stands in for TinCan's TinCan.Context: the statement's context; a new one comes with an empty
// category list, to which the game adds its activity.
namespace TinCan
{
    public class Context
    {
        public ContextActivities contextActivities = new ContextActivities();
        public Extensions extensions;
        public string platform;
        public string language;
    }
}
