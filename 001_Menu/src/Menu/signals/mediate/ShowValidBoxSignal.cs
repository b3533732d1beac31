/*
 * StrangeIoC signal carrying a ValidBoxViewType and a boolean flag.
 */
using strange.extensions.signal.impl;
using Menu.constant;

namespace Menu.signals.mediate
{
	public class ShowValidBoxSignal : Signal<ValidBoxViewType, bool>
	{
	}
}
