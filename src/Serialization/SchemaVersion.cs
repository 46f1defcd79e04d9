/*
 * Typed shortcuts for the schema version of T in the save being read or written. They go through
 * SaveSerializer.Current, so they only work inside a Read or Write call, and a type with no
 * recorded version counts as 0.
 */
namespace QuateRel.Serialization
{
	public static class SchemaVersion<T>
	{
		public static bool AtLeast(int version) => Get() >= version;
		public static int Get() => SaveSerializer.Current.SchemaVersions.Get<T>();
		public static bool Is(int version) => Get() == version;
		public static bool OlderThan(int version) => Get() < version;
	}
}
