// Stands in for StrangeIoC: a key type mapped to the types it stands for.
using System;
using System.Collections.Generic;

namespace strange.framework.api
{
	public interface IBinding
	{
		Type key { get; }
		/// <summary>The bound types in binding order (commands of a signal, mediators of a view).</summary>
		List<Type> values { get; }
	}
}
