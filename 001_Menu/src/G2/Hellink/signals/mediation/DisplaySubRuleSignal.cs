using strange.extensions.signal.impl;

namespace G2.Hellink.signals.mediation
{
    /// <summary>
    /// Sends the id of the rule whose sub-rules open.
    /// </summary>
    public class DisplaySubRuleSignal : Signal<uint>
    {
    }
}
