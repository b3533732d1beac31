using strange.extensions.signal.impl;

namespace G2.Hellink.signals.controller
{
    /// <summary>
    /// Dispatched without arguments; starts the level.
    /// </summary>
    public class StartSignal : Signal
    {
    }
}
