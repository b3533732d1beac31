/*
 * Holds one sub-rule's id and its displayed description.
 */
namespace G2.Hellink.model
{
    public class HellinkSubRule
    {
        public uint Id;
        public string Description;
    }

}
