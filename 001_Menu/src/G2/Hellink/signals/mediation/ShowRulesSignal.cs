using strange.extensions.signal.impl;

namespace G2.Hellink.signals.mediation
{
    /// <summary>
    /// Shows (true) or hides (false) the rule icons.
    /// </summary>
    public class ShowRulesSignal : Signal<bool>
    {
    }
}
