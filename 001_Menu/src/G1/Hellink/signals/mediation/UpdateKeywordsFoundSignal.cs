using strange.extensions.signal.impl;

namespace G1.Hellink.signals.mediation
{
    /// <summary>
    /// Signal sur l'actualisation des mots-cl√©s qui sont trouv√©s.
    /// </summary>
    public class UpdateKeywordsFoundSignal : Signal<uint>
    {
    }
}
