/*
 * Marks a class with the schema version stored under its full name when saving. The attribute is
 * not inherited, so each derived class needs its own.
 */
using System;

namespace QuateRel.Serialization
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public class SchemaVersionAttribute : Attribute
	{

		public SchemaVersionAttribute(int version)
		{
			Version = version;
		}

		public int Version { get; }

	}
}
