using G2.Hellink.constants;
using strange.extensions.signal.impl;

namespace G2.Hellink.signals.controller
{
    /// <summary>
    /// Sends the id and kind of the clicked selected element.
    /// </summary>
    public class SelectableElementClickSignal : Signal<uint, SelectableElementType>
    {
    }
}
