// Stand-in for the Unity engine: the attributes that scripts put on classes, fields and methods.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Field, Inherited = true)]
	public sealed class SerializeField : Attribute {
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute {
		public Type m_Type0;
		public Type m_Type1;
		public Type m_Type2;

		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) {
			m_Type0 = requiredComponent; m_Type1 = requiredComponent2; m_Type2 = requiredComponent3;
		}
	}

	static class RequireComponentAttribute {
		// Every component type that [RequireComponent] on the type or its bases names.
		internal static IEnumerable<Type> RequiredTypes(Type componentType) {
			foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true).Cast<RequireComponent>()) {
				if (rc.m_Type0 != null) yield return rc.m_Type0;
				if (rc.m_Type1 != null) yield return rc.m_Type1;
				if (rc.m_Type2 != null) yield return rc.m_Type2;
			}
		}
	}

	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public sealed class DefaultExecutionOrder : Attribute {
		public DefaultExecutionOrder(int order) { this.order = order; }
		public int order { get; private set; }
	}
}
