/*
 * Pairs a line of adversary text with the name of its texture.
 */
namespace G2.Hellink.model
{
    public class AdversaryLine
    {
        public string Texture;
        public string Line;
    }
}
