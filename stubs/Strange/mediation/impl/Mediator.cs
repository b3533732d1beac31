// Stands in for StrangeIoC: the mediator base class.
using UnityEngine;

namespace strange.extensions.mediation.impl
{
	/// <summary>Added to its view's object and injected (the view by its own type) before PreRegister and OnRegister.</summary>
	public class Mediator : MonoBehaviour
	{
		public virtual void PreRegister() { }
		public virtual void OnRegister() { }
		/// <summary>Called when the view is destroyed.</summary>
		public virtual void OnRemove() { }
	}
}
