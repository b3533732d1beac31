/*
 * StrangeIoC signal with no payload; listeners get only the event.
 */
using strange.extensions.signal.impl;

namespace Menu.signals.control
{
	public class ContextReadySignal : Signal
	{
	}
}
