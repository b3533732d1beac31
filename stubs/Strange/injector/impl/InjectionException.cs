// Stands in for StrangeIoC: thrown when an injection cannot be resolved.
using System;

namespace strange.extensions.injector.impl
{
	public class InjectionException : Exception
	{
		public InjectionException(string message) : base(message) { }
	}
}
