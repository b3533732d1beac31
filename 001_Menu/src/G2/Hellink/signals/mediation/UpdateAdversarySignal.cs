using G2.Hellink.model;
using strange.extensions.signal.impl;

namespace G2.Hellink.signals.mediation
{
    /// <summary>
    /// Sends the adversary's current line.
    /// </summary>
    public class UpdateAdversarySignal : Signal<AdversaryLine>
    {
    }
}
