/*
 * Exposes EndOfIntro, which dispatches the injected LaunchIntroDialog signal and does nothing when
 * injection has not set it.
 */
using G1.Hellink.signals.mediation;
using strange.extensions.injector.api;
using strange.extensions.mediation.impl;
using UnityEngine;

public class EndOfIntroAnim : View
{
    [Inject]
    public LaunchIntroDialog launchIntroDialog { get; set; }

    public void EndOfIntro()
    {
        if (launchIntroDialog == null)
        {
            return;
        }

        launchIntroDialog.Dispatch();
    }
}
