/*
 * A signal handing a QuestionLine object to its listeners.
 */
using strange.extensions.signal.impl;
using Scripts.G1.Hellink.model.xml;

namespace G1.Hellink.signals.mediation
{
    public class QuestionLineSignal : Signal<QuestionLine>
    {
    }
}
