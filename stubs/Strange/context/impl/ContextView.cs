// Stands in for StrangeIoC: the MonoBehaviour that holds a context (made by the subclass in Awake).
using strange.extensions.context.api;
using UnityEngine;

namespace strange.extensions.context.impl
{
	public class ContextView : MonoBehaviour
	{
		public IContext context { get; set; }
	}
}
