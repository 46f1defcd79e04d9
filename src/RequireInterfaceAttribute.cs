/*
 * An attribute that stores the Type given to its constructor in RequiredType.
 */
using System;
using UnityEngine;

namespace QuateRel
{
	public class RequireInterfaceAttribute : PropertyAttribute
	{
		public RequireInterfaceAttribute(Type type)
		{
			RequiredType = type;
		}

		public Type RequiredType { get; private set; }
	}
}
