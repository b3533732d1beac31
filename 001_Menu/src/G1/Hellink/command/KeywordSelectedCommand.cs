/*
 * The model is written before the panel signal fires, so listeners find the selection already set.
 */
using G1.Hellink.model;
using G1.Hellink.signals.mediation;
using strange.extensions.command.impl;
using TMPro;
using UnityEngine;

namespace G1.Hellink.command
{
    /// <summary>
    /// Keeps the clicked link and opens the complexity panel where the player clicked.
    /// </summary>
    public class KeywordSelectedCommand : Command
    {
        [Inject]
        public TMP_LinkInfo link { get; set; }

        [Inject]
        public IHellinkModel model { get; set; }

        [Inject]
        public ActivatePanelSignal panelSignal { get; set; }

        public override void Execute()
        {
            model.CurrentSelectedKeyword = link;
            model.KeywordSelected = true;
            // Input.mousePosition has a z of 0, so the point lies at the camera's own depth.
            model.PosComplexityPanel = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            panelSignal.Dispatch(model.PosComplexityPanel, "Open");
        }
    }
}
