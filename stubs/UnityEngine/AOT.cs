// Stand-in for the Unity engine: MonoPInvokeCallback (AOT), which marks native callbacks for ahead-of-time compilers.
using System;

namespace AOT {
	[AttributeUsage(AttributeTargets.Method)]
	public class MonoPInvokeCallbackAttribute : Attribute {
		public MonoPInvokeCallbackAttribute(Type type) { }
	}
}
