namespace G2.Hellink.constants
{
    /// <summary>
    /// The kinds of element a player clicks or the game hides; All stands for every kind.
    /// </summary>
    public enum SelectableElementType
    {
        Rule,
        SubRule,
        SourceIcon,
        Hint,
        Keyword,
        Query,
        SelectedElement,
        All
    }
}
