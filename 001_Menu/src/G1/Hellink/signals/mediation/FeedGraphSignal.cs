/*
 * A signal delivering a GraphTemplate, the type GraphCanvasView builds its nodes from.
 */
using G1.Hellink.model.xml;
using strange.extensions.signal.impl;

namespace G1.Hellink.signals.mediation
{
    public class FeedGraphSignal : Signal<GraphTemplate>
    {
    }
}
