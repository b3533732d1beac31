/*
 * A signal carrying a TextMeshPro link info value to its listeners.
 */
using TMPro;
using strange.extensions.signal.impl;

namespace G1.Hellink.signals.controller
{
    public class KeywordSelectedSignal : Signal<TMP_LinkInfo>
    {
    }
}
