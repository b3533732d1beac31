/*
 * StrangeIoC signal without arguments; dispatching it only notifies listeners.
 */
using strange.extensions.signal.impl;

namespace Menu.signals.control
{
	public class HideCurrentScreenSignal : Signal
	{
	}
}
