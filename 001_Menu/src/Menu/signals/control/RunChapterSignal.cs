/*
 * StrangeIoC signal carrying an unsigned integer and a boolean flag.
 */
using strange.extensions.signal.impl;
using Menu.constant;

namespace Menu.signals.control
{
	public class RunChapterSignal : Signal<uint, bool>
	{

	}
}
