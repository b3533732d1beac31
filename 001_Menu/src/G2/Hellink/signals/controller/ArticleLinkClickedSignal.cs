using TMPro;
using strange.extensions.signal.impl;

namespace G2.Hellink.signals.controller
{
    /// <summary>
    /// Sends the TextMeshPro link of the clicked keyword.
    /// </summary>
    public class ArticleLinkClickedSignal : Signal<TMP_LinkInfo>
    {
    }
}
