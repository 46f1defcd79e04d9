/*
 * Keeps a saved set of string keys, where a key counts as on while it is in the set. Set adds or
 * removes a key, and duplicates collapse. Write saves the count followed by each key. Read adds
 * that many keys back into the existing set without clearing it, and reads nothing when the save's
 * schema is older than version 1.
 */
using System.Collections.Generic;
using QuateRel.Serialization;

namespace QuateRel.Game.UI
{
	[SchemaVersion(1)]
	public class ToggleStateManager : LazyManager<ToggleStateManager>, IStateSerializable
	{
		private readonly HashSet<string> _toggled = new();

		public bool Get(string key)
		{
			return _toggled.Contains(key);
		}

		public void Read(StateBinaryReader reader)
		{
			if (SchemaVersion<ToggleStateManager>.OlderThan(1))
				return;
			
			int num = reader.ReadInt();
			for (int i = 0; i < num; i++)
			{
				_toggled.Add(reader.ReadString());
			}
		}

		public void Set(string key, bool value)
		{
			if (value)
			{
				_toggled.Add(key);
			}
			else
			{
				_toggled.Remove(key);
			}
		}

		public void Write(StateBinaryWriter writer)
		{
			writer.WriteInt(_toggled.Count);
			foreach (string value in _toggled)
			{
				writer.WriteString(value);
			}
		}
	}
}
