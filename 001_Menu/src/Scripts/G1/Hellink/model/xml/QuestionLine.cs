namespace Scripts.G1.Hellink.model.xml
{
    /// <summary>
    /// The level's question, shown with the face of the one who asks it.
    /// </summary>
    public class QuestionLine
    {
        public string line;
        public string face;
    }
}
