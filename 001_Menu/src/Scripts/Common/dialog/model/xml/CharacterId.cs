namespace Scripts.Common.dialog.model.xml
{
    /// <summary>
    /// A character of the dialog XML: the Id its actions name, its displayed name and the
    /// animation its image starts with.
    /// </summary>
    public class CharacterId
    {
        public int Id;
        public string Name;
        public string StartBaseAnimName;
    }
}
