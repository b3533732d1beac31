/*
 * Describes one extension of a statement, known only by its uri.
 */
namespace Misalia.Xapi
{
    public class StatementExtension
    {
        public System.Uri uri;
    }
}
