/*
 * Strange signal that carries a HellinkKeywordColors set to its listeners.
 */
using UnityEngine;
using Common.model.xml;

namespace Common.signals
{
	public class KeywordColorSignal : strange.extensions.signal.impl.Signal<HellinkKeywordColors>
	{
	}
}
