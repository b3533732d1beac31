using strange.extensions.signal.impl;

namespace G1.Hellink.signals.mediation
{
    /// <summary>
    /// Signal sur l'actualisation des mots-clés qui sont trouvés.
    /// </summary>
    public class UpdateKeywordsFoundSignal : Signal<uint>
    {
    }
}
