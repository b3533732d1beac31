// Stands in for TinCan's TinCan.ActivityDefinition: names, description and extensions of an activity.
namespace TinCan
{
    public class ActivityDefinition
    {
        public string id;
        public LanguageMap name;
        public LanguageMap description;
        public Extensions extensions;
    }
}
