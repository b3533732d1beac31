using G2.Hellink.model;
using strange.extensions.signal.impl;

namespace G2.Hellink.signals.mediation
{
    /// <summary>
    /// Sends the assertion line the sources are checked against.
    /// </summary>
    public class AssertionLineSignal : Signal<AdversaryLine>
    {
    }
}
