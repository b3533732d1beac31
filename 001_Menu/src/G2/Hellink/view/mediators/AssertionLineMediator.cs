/*
 * Shows each assertion line as text and a picture. The line text goes to the view, and its Texture
 * string is used as a Resources path for a Sprite.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using G2.Hellink.constants;
using G2.Hellink.model;
using G2.Hellink.view.go;
using G2.Hellink.signals.mediation;

namespace G2.Hellink.view.mediators
{
    public class AssertionLineMediator : Mediator
    {
        [Inject]
        public AssertionLineSignal assertionLineSignal { get; set; }
        
        [Inject]
        public AssertionLineView view {get; set;}

        public override void OnRegister()
        {
            assertionLineSignal.AddListener(updateView);
        }

        public override void OnRemove()
        {
            assertionLineSignal.RemoveListener(updateView);
        }

        public void updateView(AdversaryLine line)
        {
            view.Text = line.Line;
            // Resources.Load returns null when no sprite exists at that path, and the view then
            // receives a null image.
            view.Image = Resources.Load<Sprite>(line.Texture);
        }
    }
}
