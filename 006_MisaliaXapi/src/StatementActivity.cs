/*
 * Describes the activity of a statement by its uri and its definition.
 */
namespace Misalia.Xapi
{
    public class StatementActivity
    {
        public System.Uri uri;
        public ActivityDefinition definition;
    }
}
