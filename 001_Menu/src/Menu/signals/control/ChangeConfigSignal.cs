/*
 * StrangeIoC signal carrying a volume type and a float value.
 */
using strange.extensions.signal.impl;
using Menu.constant;

namespace Menu.signals.control
{
	public class ChangeConfigSignal : Signal<VolumeType, float>
	{
	}
}
