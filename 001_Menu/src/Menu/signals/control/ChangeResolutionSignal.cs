/*
 * StrangeIoC signal whose single payload is a Unity Resolution struct.
 */
using strange.extensions.signal.impl;
using UnityEngine;

namespace Menu.signals.control
{
	public class ChangeResolutionSignal : Signal<Resolution>
	{
	}
}
