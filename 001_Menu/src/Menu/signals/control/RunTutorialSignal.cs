/*
 * StrangeIoC signal carrying a single TutorialScreenType value to listeners.
 */
using strange.extensions.signal.impl;
using Menu.constant;

namespace Menu.signals.control
{
	public class RunTutorialSignal : Signal<TutorialScreenType>
	{
	}
}
