/*
 * Keeps a map from type full name to schema version and serialises it as a count followed by
 * name/version pairs. Reading fills the map from the save. Writing first rebuilds it by scanning
 * the game assembly and every tracked mod assembly for SchemaVersionAttribute. Lookups for absent
 * names return 0.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using QuateRel.Modding;

namespace QuateRel.Serialization
{
	public class SchemaVersionCollection : IStateSerializable
	{

		private readonly Dictionary<string, int> _versions = new Dictionary<string, int>();

		public int Get(System.Type type) => Get(type.FullName);
		public int Get<T>() => Get(typeof(T));
		/// <summary>
		/// A missing key yields 0, so OlderThan reports true for any positive version on saves that
		/// never recorded the type.
		/// </summary>
		public int Get(string key) => _versions.GetValueOrDefault(key);

		public void Read(StateBinaryReader reader)
		{
			var count = reader.ReadInt();
			for (var i = 0; i < count; i++)
			{
				// Add throws on a repeated name, and also on any name already present if Read runs
				// twice on one instance.
				_versions.Add(reader.ReadString(), reader.ReadInt());
			}
		}

		public void Write(StateBinaryWriter writer)
		{
			CollectVersions();

			writer.WriteInt(_versions.Count);
			foreach (var pair in _versions)
			{
				writer.WriteString(pair.Key);
				writer.WriteInt(pair.Value);
			}
		}

		private void CollectVersions()
		{
			_versions.Clear();

			CollectVersions(Assembly.GetExecutingAssembly());
			foreach (var assembly in LazyManager<ModAssemblyTracker>.Current.GetAll())
			{
				CollectVersions(assembly);
			}
		}

		private void CollectVersions(Assembly assembly)
		{
			foreach (var type in assembly.GetTypes())
			{
				var attribute = type.GetCustomAttribute<SchemaVersionAttribute>();
				if (attribute != null)
				{
					// Add throws if two scanned types share a full name, which aborts the save.
					_versions.Add(type.FullName, attribute.Version);
				}
			}
		}

	}
}
