namespace Common.dialog.model.xml
{
    /// <summary>
    /// A HideElement action shows its element on Show and hides it otherwise.
    /// </summary>
    public enum HideElementEnum
    {
        None,
        Show,
        Hide
    }
}
