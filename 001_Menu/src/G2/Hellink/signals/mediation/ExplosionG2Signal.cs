using strange.extensions.signal.impl;

namespace G2.Hellink.signals.mediation
{
    /// <summary>
    /// Sends true for a major explosion, false for a minor one.
    /// </summary>
    public class ExplosionG2Signal : Signal<bool>
    {
    }
}
