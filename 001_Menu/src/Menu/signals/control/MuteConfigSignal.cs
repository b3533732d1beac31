/*
 * StrangeIoC signal carrying a volume type and a boolean flag.
 */
using strange.extensions.signal.impl;
using Menu.constant;

namespace Menu.signals.control
{
	public class MuteConfigSignal : Signal<VolumeType, bool>
	{
	}
}
