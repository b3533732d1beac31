/*
 * StrangeIoC signal with no payload; dispatching it simply notifies listeners.
 */
using strange.extensions.signal.impl;

namespace Menu.signals.control
{
	public class ShowGameSignal : Signal
	{
	}
}
