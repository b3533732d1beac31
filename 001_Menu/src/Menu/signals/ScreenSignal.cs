/*
 * StrangeIoC signal carrying a screen type and a boolean flag.
 */
using strange.extensions.signal.impl;
using Menu.constant;

namespace Menu.signals
{
	public class ScreenSignal : Signal<ScreenType, bool>
	{
	}
}
