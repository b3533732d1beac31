/*
 * A signal with an int and a bool; NodeMediator dispatches a node id and true on click.
 */
using strange.extensions.signal.impl;

namespace G1.Hellink.signals.controller
{
    public class DisplayArticleSignal : Signal<int, bool>
    {

    }
}
