using strange.extensions.signal.impl;

namespace G2.Hellink.signals.mediation
{
    /// <summary>
    /// Dispatched without arguments when the last critical binder of a source is found.
    /// </summary>
    public class SourceDefeatedSignal : Signal
    {
    }
}
