using strange.extensions.signal.impl;

namespace G2.Hellink.signals.mediation
{
    /// <summary>
    /// Sends the Resources path of the source icon prefab.
    /// </summary>
    public class FeedSourcesSignal : Signal<string>
    {
    }
}
