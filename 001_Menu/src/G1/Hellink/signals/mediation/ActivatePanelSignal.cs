/*
 * A signal pairing a Unity Vector3 with a string for its listeners.
 */
using UnityEngine;
using TMPro;
using strange.extensions.signal.impl;

namespace G1.Hellink.signals.mediation
{
    public class ActivatePanelSignal : Signal<Vector3, string>
    {

    }
}
