using G2.Hellink.constants;
using strange.extensions.signal.impl;

namespace G2.Hellink.signals.mediation
{
    /// <summary>
    /// Sends the kind of element to hide; All hides every kind.
    /// </summary>
    public class HideElementSignal : Signal<SelectableElementType>
    {
    }
}
