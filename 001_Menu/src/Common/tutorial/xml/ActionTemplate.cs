using Common.tutorial.actions;

namespace Common.tutorial.xml
{
    /// <summary>
    /// Template d'une action de tutorial, tel que lu dans le fichier XML
    /// </summary>
    public class ActionTemplate
    {
        /// <summary>
        /// Type, Element and Value map to child elements of the same names. Element is a GameObject
        /// name, and the meaning of Value depends on Type.
        /// </summary>
        public TutoActionType Type;
        public string Element;
        public string Value;
    }
}
