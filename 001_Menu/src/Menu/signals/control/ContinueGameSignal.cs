/*
 * StrangeIoC signal carrying one boolean value to its listeners.
 */
using strange.extensions.signal.impl;
using Menu.constant;

namespace Menu.signals.control
{
	public class ContinueGameSignal : Signal<bool>
	{
	}

}
