/*
 * StrangeIoC signal carrying a single ScreenType value to listeners.
 */
using strange.extensions.signal.impl;
using Menu.constant;

namespace Menu.signals.control
{
	public class OpenScreenSignal : Signal<ScreenType>
	{
	}
}
