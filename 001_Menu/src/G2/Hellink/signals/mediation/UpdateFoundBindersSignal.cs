using strange.extensions.signal.impl;

namespace G2.Hellink.signals.mediation
{
    /// <summary>
    /// Dispatched without arguments when a binder is found.
    /// </summary>
    public class UpdateFoundBindersSignal : Signal
    {
    }
}
