using System.Collections.Generic;
using G2.Hellink.model;
using strange.extensions.signal.impl;

namespace G2.Hellink.signals.mediation
{
    /// <summary>
    /// Sends every rule of the level, enabled or not for the current source.
    /// </summary>
    public class FeedRulesSignal : Signal<List<HellinkRule>>
    {
    }
}
