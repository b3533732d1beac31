using G2.Hellink.constants;
using strange.extensions.signal.impl;

namespace G2.Hellink.signals.controller
{
    /// <summary>
    /// Sends the id and kind of the clicked rule, sub-rule, source icon or hint.
    /// </summary>
    public class ViewClickSignal : Signal<uint, SelectableElementType>
    {
    }
}
