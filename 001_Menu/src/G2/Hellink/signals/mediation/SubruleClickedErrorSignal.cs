using strange.extensions.signal.impl;

namespace G2.Hellink.signals.mediation
{
    /// <summary>
    /// Dispatched without arguments when a wrong sub-rule is chosen.
    /// </summary>
    public class SubruleClickedErrorSignal : Signal
    {
    }
}
