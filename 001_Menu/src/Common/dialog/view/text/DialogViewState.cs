namespace Common.dialog.view.text
{
    /// <summary>
    /// Size of the dialog text: Full takes the large font size, the others the small one.
    /// </summary>
    public enum DialogViewState
    {
        Full,
        Small,
        Big
    }
}
