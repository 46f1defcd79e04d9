/*
 * Reads and writes `PackId` values as JSON. A Steam id is a number and a local id is a string. An
 * object holding PublishedFileId and Name is handed to `LegacyPackIdHelper` on read.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace QuateRel.AssetManagement {
	public class PackIdJsonConverter : JsonConverter<PackId> {
		public override PackId ReadJson(JsonReader reader, Type objectType, PackId existingValue, bool hasExistingValue, JsonSerializer serializer) {
			if (reader.TokenType == JsonToken.Integer) {
				return new SteamPackId(Convert.ToUInt64(reader.Value));
			}
			if (reader.TokenType == JsonToken.String) {
				return new LocalPackId((string)reader.Value);
			}
			JObject val = JObject.Load(reader);
			ulong value = val.Value<ulong>("PublishedFileId");
			string value2 = val.Value<string>("Name");
			return LegacyPackIdHelper.CreateId(value, value2);
		}

		public override void WriteJson(JsonWriter writer, PackId value, JsonSerializer serializer) {
			if (!(value is SteamPackId steamPackId)) {
				if (!(value is LocalPackId localPackId)) {
					// Any `PackId` that is neither a Steam nor a local id cannot be written.
					throw new ArgumentException();
				}
				writer.WriteValue((string)localPackId);
			} else {
				writer.WriteValue((ulong)steamPackId);
			}
		}
	}
}
