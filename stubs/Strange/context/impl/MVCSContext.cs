// Stands in for StrangeIoC: the MVCS context the game's contexts derive from (all of it lives in Context).
using UnityEngine;

namespace strange.extensions.context.impl
{
	public class MVCSContext : Context
	{
		public MVCSContext(MonoBehaviour view) : base(view) { }
	}
}
