using G2.Hellink.model;
using strange.extensions.signal.impl;

namespace G2.Hellink.signals.mediation
{
    /// <summary>
    /// Sends the source now shown.
    /// </summary>
    public class UpdateSourceSignal : Signal<HellinkSource>
    {
    }
}
