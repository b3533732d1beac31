namespace G1.Hellink.view.graph
{
    /// <summary>
    /// How RteExtensionMethods.SetPosition reads a position.
    /// </summary>
    public enum CoordinateSystem
    {
        /// <summary>
        /// The rect's lower-left corner, from the parent rect's lower-left corner, whatever the
        /// anchors and pivot.
        /// </summary>
        IgnoreAnchorsAndPivot
    }
}
