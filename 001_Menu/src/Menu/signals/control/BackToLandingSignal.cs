/*
 * StrangeIoC signal whose listeners receive a single boolean value.
 */
using strange.extensions.signal.impl;
using Menu.constant;

namespace Menu.signals.control
{
	public class BackToLandingSignal : Signal<bool>
	{
	}
}
