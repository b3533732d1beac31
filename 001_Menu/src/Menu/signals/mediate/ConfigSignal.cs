/*
 * Carries the config; HellinkMainModel dispatches it after loading and after saving.
 */
using strange.extensions.signal.impl;
using Menu.model.xml;

namespace Menu.signals.mediate
{
	public class ConfigSignal : Signal<HellinkConfig>
	{
	}
}
