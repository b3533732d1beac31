/*
 * No-argument signal dispatched by HellinkMainModel.WinGame and EndG0Sequence.
 */
using strange.extensions.signal.impl;
using Menu.constant;

namespace Menu.signals.crosscontext
{
	public class WinGameSignal : Signal
	{
	}
}
