using G2.Hellink.model;
using strange.extensions.signal.impl;

namespace G2.Hellink.signals.mediation
{
    /// <summary>
    /// Sends the binder of the keyword the player selected.
    /// </summary>
    public class SelectedBinderSignal : Signal<HellinkBinder>
    {
    }
}
