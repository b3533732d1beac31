/*
 * StrangeIoC signal without payload; listeners receive no arguments at all.
 */
using strange.extensions.signal.impl;

namespace Menu.signals.control
{
	public class ResetConfigSignal : Signal
	{
	}
}
