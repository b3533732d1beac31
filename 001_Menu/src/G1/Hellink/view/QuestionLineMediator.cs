/*
 * Pushes each QuestionLine received through QuestionLineSignal into the view, its line as Text and
 * its face as Texture, for as long as the mediator is registered.
 */
using G1.Hellink.signals.mediation;
using Scripts.G1.Hellink.model.xml;
using strange.extensions.mediation.impl;

namespace G1.Hellink.view
{
    public class QuestionLineMediator : Mediator
    {
        [Inject]
        public QuestionLineSignal questionLineSignal { get; set; }

        [Inject]
        public QuestionLineView view { get; set; }

        public override void OnRegister()
        {
            questionLineSignal.AddListener(feedLine);
        }

        public override void OnRemove()
        {
            questionLineSignal.RemoveListener(feedLine);
        }

        public void feedLine(QuestionLine line)
        {
            view.Text = line.line;
            view.Texture = line.face;
        }
    }
}
