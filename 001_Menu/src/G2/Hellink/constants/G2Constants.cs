/*
 * Holds a shared resource path prefix for level XML.
 */
namespace G2.Hellink.constants
{
    public class G2Constants
    {

        
        public static string XmlPath = "Levels/Proto_G2/XML/";

    }
}
