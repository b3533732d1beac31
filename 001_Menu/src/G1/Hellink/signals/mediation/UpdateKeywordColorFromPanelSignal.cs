/*
 * A signal carrying a Color32 together with a TextMeshPro link info.
 */
using UnityEngine;
using TMPro;
using strange.extensions.signal.impl;

namespace G1.Hellink.signals.mediation
{
    public class UpdateKeywordColorFromPanelSignal : Signal<Color32,TMP_LinkInfo>
    {

    }
}
