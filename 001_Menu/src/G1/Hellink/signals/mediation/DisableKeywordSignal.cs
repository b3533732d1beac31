/*
 * A signal passing a TextMeshPro link info to each listener.
 */
using TMPro;
using strange.extensions.signal.impl;

namespace G1.Hellink.signals.mediation
{
    public class DisableKeywordSignal : Signal<TMP_LinkInfo>
    {

    }
}
