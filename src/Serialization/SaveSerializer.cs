/*
 * Saves and loads a whole game to one file. The file holds a varint format version, then a
 * length-prefixed metadata block, then an LZ4-compressed body, then one length-prefixed,
 * LZ4-compressed section per content pack. The constructor fixes the body layout by registering a
 * read and a write callback for each game system. ReadBodyData and WriteBodyData walk that list in
 * the same order, so the order in the constructor is the order on disk. Read and Write install a
 * fresh instance as Current for the length of the call, which lets SchemaVersion<T> look up
 * versions while items run. Each phase is timed through SaveSerializerLogger, and the collected
 * report is logged when the outermost using block ends.
 */
using K4os.Compression.LZ4.Streams;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using QuateRel.AssetManagement;
using QuateRel.Buildings;
using QuateRel.Cities;
using QuateRel.Deposits;
using QuateRel.Game;
using QuateRel.Game.UI;
using QuateRel.Modding;
using QuateRel.Notifications;
using QuateRel.Researches;
using QuateRel.SceneControl;
using QuateRel.Tracks;
using QuateRel.Tracks.Conveyors;
using QuateRel.Tracks.Tasks;
using QuateRel.UI;
using QuateRel.Xmas;
using Debug = UnityEngine.Debug;

namespace QuateRel.Serialization
{
	/// <summary>
	/// Reads and writes save.
	/// </summary>
	[SchemaVersion(1)]
	public partial class SaveSerializer
	{

		/// <summary>
		/// Backing field for Current. It is non-null only while a Read or Write call is in
		/// progress.
		/// </summary>
		private static SaveSerializer _current;
		/// <summary>
		/// Registered systems in body order. The same list drives both reading and writing, so
		/// inserting, removing or reordering entries changes the file layout and stops older saves
		/// from loading.
		/// </summary>
		private readonly List<SaveSerializerItem> _items = new List<SaveSerializerItem>();

		/// <summary>
		/// Binds each system's Read and Write at construction, so every manager instance passed
		/// here must already exist when Read or Write is called. The WorldSettings entry instead
		/// resolves its instance inside lambdas when they run.
		/// </summary>
		private SaveSerializer()
		{
			// Registered first so the stored schema versions are loaded before any later item
			// reads, and collected afresh before any later item writes. SchemaVersion<T> queries
			// depend on this.
			Register<SchemaVersionCollection>(SchemaVersions);
			Register<AssetLibrary>(Manager<AssetLibrary>.Current);
			Register<TimeManager>(LazyManager<TimeManager>.Current);
			Register<WorldSettings>(
				readAction: reader =>
				{
					// Installs a fresh WorldSettings instance and reads into it, rather than into
					// whatever instance was current before loading.
					WorldSettings.Initialize(new WorldSettings());
					WorldSettings.Current.Read(reader);
				},
				writeAction: writer =>
				{
					WorldSettings.Current.Write(writer);
				}
			);
			Register<BudgetSettings>(LazyManager<BudgetSettings>.Current);
			Register<CompanyManager>(Manager<CompanyManager>.Current);
			Register<ToggleStateManager>(LazyManager<ToggleStateManager>.Current);
			Register<VisibilitySettings>(LazyManager<VisibilitySettings>.Current);
			Register<CoverManager>(LazyManager<CoverManager>.Current);
			Register<WorldManager>(Manager<WorldManager>.Current);
			Register<GameCameraView>(GameCameraView.Current);
			Register<BuildingManager>(LazyManager<BuildingManager>.Current);
			Register<NamesProvider>(LazyManager<NamesProvider>.Current);
			Register<DepositManager>(Manager<DepositManager>.Current);
			Register<ResearchManager>(LazyManager<ResearchManager>.Current);
			Register<CityManager>(Manager<CityManager>.Current);
			Register<RegionManager>(Manager<RegionManager>.Current);
			Register<VehicleDestinationLocationManager>(LazyManager<VehicleDestinationLocationManager>.Current);
			Register<ConveyorCargoManager>(Manager<ConveyorCargoManager>.Current);
			Register<TrackUnitManager>(LazyManager<TrackUnitManager>.Current);
			Register<NotificationManager>(Manager<NotificationManager>.Current);
			Register<NotificationSettings>(LazyManager<NotificationSettings>.Current);
			Register<VehicleRecipeLiveryManager>(LazyManager<VehicleRecipeLiveryManager>.Current);
			Register<VehicleRouteManager>(LazyManager<VehicleRouteManager>.Current);
			Register<VehicleMaintenanceManager>(Manager<VehicleMaintenanceManager>.Current);
			Register<VehicleReplacementManager>(LazyManager<VehicleReplacementManager>.Current);
			Register<StorageManager>(LazyManager<StorageManager>.Current);
			Register<StorageNetworkManager>(LazyManager<StorageNetworkManager>.Current);
			Register<TutorialManager>(LazyManager<TutorialManager>.Current);
			Register<BuilderWindowToolbarManager>(LazyManager<BuilderWindowToolbarManager>.Current);
			Register<CachedRoutePathfinder>(LazyManager<CachedRoutePathfinder>.Current);
			Register<AssetFavoritesManager>(LazyManager<AssetFavoritesManager>.Current);
			Register<XmasManager>(Manager<XmasManager>.Current);
		}

		public SchemaVersionCollection SchemaVersions { get; private set; } = new SchemaVersionCollection();

		public static SaveSerializer Current
		{
			get => _current;
			private set
			{
				// Only a change to or from null is allowed. Assigning a new instance while another
				// is set throws, so an overlapping Read or Write call fails instead of sharing one
				// serializer.
				if (value != null && _current != null)
				{
					throw new InvalidOperationException("Current is already set.");
				}

				_current = value;
			}
		}

		/// <summary>
		/// Both this and ItemReadCompleted fire after each body item finishes reading, with the
		/// item's type name as the argument.
		/// </summary>
		[Obsolete("Use ItemReadCompleted event instead. This property will be removed in future versions.")]
		public Action<string> OnItemReadCompleted { get; set; }
		public event Action<string> ItemReadCompleted;

		/// <summary>
		/// Reads save from the file.
		/// </summary>
		/// <param name="filename">The filename of the save.</param>
		/// <param name="metadata">The extended metadata of the save.</param>
		public static void Read(string filename, ExtendedSaveMetadata metadata)
		{
			// Setting Current throws if another read or write is already running. The finally
			// block clears it even when reading fails.
			Current = new SaveSerializer();
			try
			{
				var stringBuilder = new StringBuilder();
				// Outermost block: when it ends, including on an exception, the accumulated timing
				// report is sent to the Unity log.
				using (new StringBuilderWrapper(stringBuilder))
				{
					stringBuilder.AppendLine($"Loading {filename}...");
					using (var stream = File.OpenRead(filename))
					{
						using (new SaveSerializerLogger(stringBuilder, "Overall", stream))
						{
							// The file version is consumed only to advance the stream; this method
							// does not branch on its value.
							ReadVersion(stream);
							using (new SaveSerializerLogger(stringBuilder, "Metadata", stream))
							{
								// The metadata block is skipped using its length prefix. The
								// caller supplies parsed metadata, and its Packs must list packs
								// in the order they were written, because the mod sections carry
								// no pack id.
								Current.SkipMetadata(stream);
							}
							using (new SaveSerializerLogger(stringBuilder, "Body", stream))
							{
								Current.ReadBodyData(stream, stringBuilder);
							}
							using (new SaveSerializerLogger(stringBuilder, "Mods", stream))
							{
								Current.ReadModsData(metadata.Packs, stream, stringBuilder);
							}
						}
					}
				}
			}
			finally
			{
				Current = null;
			}
		}

		/// <summary>
		/// Reads metadata from file.
		/// </summary>
		/// <typeparam name="TSaveMetadata">The type of the target metadata, e.g. <see cref="ExtendedSaveMetadata"/>.</typeparam>
		/// <param name="filename">The filename of the save.</param>
		public static TSaveMetadata ReadMetadata<TSaveMetadata>(string filename) where TSaveMetadata : SaveMetadata, new()
		{
			// Reads only the version and metadata block and leaves the body untouched, so a save
			// can be listed without loading the game. Filename keeps just the file-name part of
			// the path.
			using (var stream = File.OpenRead(filename))
			{
				var version = ReadVersion(stream);
				var result = ReadMetadata<TSaveMetadata>(stream, version);
				result.Filename = Path.GetFileName(filename);
				return result;
			}
		}

		/// <summary>
		/// Writes save to the file.
		/// </summary>
		/// <param name="filename">The filename of the save.</param>
		/// <param name="metadata">The extended version of metadata.</param>
		public static void Write(string filename, ExtendedSaveMetadata metadata)
		{
			// This check runs before Current is set, so a refused write leaves no serializer
			// installed.
			if (!(SceneController.Current is GameController))
			{
				throw new InvalidOperationException("Only GameController is allowed to write.");
			}

			Current = new SaveSerializer();
			try
			{
				var stringBuilder = new StringBuilder();
				using (new StringBuilderWrapper(stringBuilder))
				{
					stringBuilder.AppendLine($"Saving {filename}...");
					using (var stream = File.OpenWrite(filename))
					{
						using (new SaveSerializerLogger(stringBuilder, "Overall", stream))
						{
							// File format version written ahead of the metadata. The readers in
							// this class consume it without checking it.
							const int version = 2;
							WriteVersion(stream, version);
							using (new SaveSerializerLogger(stringBuilder, "Metadata", stream))
							{
								// Metadata goes straight to the file stream, unlike the body and
								// mod sections, which pass through LZ4.
								WriteMetadata(metadata, stream);
							}
							using (new SaveSerializerLogger(stringBuilder, "Body", stream))
							{
								Current.WriteBodyData(stream, stringBuilder);
							}
							using (new SaveSerializerLogger(stringBuilder, "Mods", stream))
							{
								Current.WriteModsData(metadata.Packs, stream, stringBuilder);
							}
						}
					}
				}
			}
			finally
			{
				Current = null;
			}
		}

		/// <summary>
		/// Parses the metadata block in the field order WriteMetadata emits. data.Version is the
		/// block's own version, and the branches keep older blocks readable: names before version 4
		/// may be null, pack ids before version 3 use the legacy form, and custom rules exist only
		/// from version 5.
		/// </summary>
		private static TSaveMetadata ReadMetadata<TSaveMetadata>(Stream stream, int version) where TSaveMetadata : SaveMetadata, new()
		{
			var data = new TSaveMetadata();
			using (var reader = new StateBinaryReader(stream, false))
			{
				// Section length prefix, needed only by SkipMetadata; here the fields are read in
				// sequence instead.
				reader.ReadLong();
				data.Version = reader.ReadInt();
				data.Date = DateTime.FromFileTime(reader.ReadLong());
				data.IsAutosave = reader.ReadBool();
				data.Name = data.Version < 4 ? reader.ReadNullableString() : reader.ReadString();
				if (data is ExtendedSaveMetadata extended)
				{
					// The screenshot bytes are prefixed by their count. ReadBytes throws at end of
					// stream if the file is shorter than that count.
					var length = reader.ReadInt();
					var buffer = new byte[length];
					reader.ReadBytes(buffer);
					extended.Screenshot = buffer;
					extended.FormattedMoney = reader.ReadString();
					extended.Playtime = reader.ReadFloat();
					extended.Cheater = reader.ReadBool();
					extended.SeedString = reader.ReadString();
					extended.BuildVersion = reader.ReadString();
					var packs = new ExtendedSaveMetadata.SaveMetadataPack[reader.ReadInt()];
					for (var i = 0; i < packs.Length; i++)
					{
						// From version 3 a flag selects the id kind: true means a numeric Steam id
						// and false a local name string, mirroring the switch in WriteMetadata.
						var id = data.Version >= 3 ?
							reader.ReadBool()
								? new SteamPackId(reader.ReadULong())
								: new LocalPackId(reader.ReadString())
							: LegacyPackIdHelper.CreateId(reader.ReadULong(), reader.ReadString());
						var title = reader.ReadNullableString();
						packs[i] = new ExtendedSaveMetadata.SaveMetadataPack
						{
							Id = id,
							Title = title
						};
					}

					extended.Packs = packs;
					extended.CustomRules = data.Version >= 5
						? reader.ReadArray(r => new ExtendedSaveMetadata.CustomRule
						{
							Key = r.ReadString(),
							CachedTitle = r.ReadString()
						})
						: Array.Empty<ExtendedSaveMetadata.CustomRule>();
				}
			}

			return data;
		}

		/// <summary>
		/// Reads the leading zigzag varint. The reader leaves the stream open so the caller keeps
		/// reading from the same position.
		/// </summary>
		private static int ReadVersion(Stream stream)
		{
			using var reader = new StateBinaryReader(stream, true);
			var version = reader.ReadInt();
			return version;
		}

		/// <summary>
		/// Writes the metadata block behind an 8-byte length placeholder that is filled in at the
		/// end, so SkipMetadata can jump over the block without parsing it.
		/// </summary>
		private static void WriteMetadata(ExtendedSaveMetadata metadata, Stream stream)
		{
			using (var writer = new StateBinaryWriter(stream, true))
			{
				// Reserves the 8-byte length, which the back-patch below writes. Example: if the
				// version took one byte, metadataPosition is 9, and a block ending at 1209 stores
				// 1200 at offset 1.
				stream.Seek(8, SeekOrigin.Current);
				var metadataPosition = stream.Position;
				const int version = 5;
				// This value selects which branches ReadMetadata takes when the file is loaded.
				writer.WriteInt(version); // Metadata version
				writer.WriteLong(metadata.Date.ToFileTime());
				writer.WriteBool(metadata.IsAutosave);
				writer.WriteString(metadata.Name);
				// Screenshot must be non-null. Its length is written first so the reader can size
				// its buffer.
				writer.WriteInt(metadata.Screenshot.Length);
				writer.WriteBytes(metadata.Screenshot);
				writer.WriteString(metadata.FormattedMoney);
				writer.WriteFloat(metadata.Playtime);
				writer.WriteBool(metadata.Cheater);
				writer.WriteString(metadata.SeedString);
				writer.WriteString(metadata.BuildVersion);
				writer.WriteInt(metadata.Packs.Length);
				foreach (var pack in metadata.Packs)
				{
					// Only Steam and local ids can be written. Any other id kind throws
					// ArgumentException and aborts the save.
					switch (pack.Id)
					{
						case SteamPackId id:
							writer.WriteBool(true);
							writer.WriteULong((ulong)id);
							break;
						case LocalPackId name:
							writer.WriteBool(false);
							writer.WriteString((string)name);
							break;
						default:
							throw new ArgumentException();
					}

					writer.WriteNullableString(pack.Title);
				}

				writer.WriteArray(metadata.CustomRules, (w, x) =>
				{
					w.WriteString(x.Key);
					w.WriteString(x.CachedTitle);
				});

				// Back-patch: jump to the placeholder, store the block size excluding the prefix
				// itself, then return to the end so the body follows the metadata.
				var position = stream.Position;
				stream.Position = metadataPosition - 8;
				writer.WriteLong(position - metadataPosition);
				stream.Position = position;
			}
		}

		private static void WriteVersion(Stream stream, int version)
		{
			using var writer = new StateBinaryWriter(stream, true);
			writer.WriteInt(version);
		}

		/// <summary>
		/// Decompresses one LZ4 stream and lets every registered item read from it in list order.
		/// Items have no individual length markers, so each item must consume exactly what its
		/// Write produced.
		/// </summary>
		private void ReadBodyData(Stream stream, StringBuilder loggerStringBuilder)
		{
			// leaveOpen keeps the file stream usable for the mod sections, while the inner reader
			// may close the decoder itself.
			using (var encoder = LZ4Stream.Decode(stream, null, true))
			{
				using (var reader = new StateBinaryReader(encoder, false))
				{
					foreach (var item in _items)
					{
						// The tag is the item's type name. The size column stays zero here because
						// the file's length does not change while reading.
						using (new SaveSerializerLogger(loggerStringBuilder, item.Name, stream))
						{
							item.ReadAction(reader);
							ItemReadCompleted?.Invoke(item.Name);
							OnItemReadCompleted?.Invoke(item.Name);
						}
					}
				}
			}

			// Moves four bytes forward before the mod sections. ReadModsData expects the stream at
			// the first length prefix, so any change to how the body is encoded or decoded must
			// revisit this offset.
			stream.Seek(4, SeekOrigin.Current);
		}

		/// <summary>
		/// Each pack section is a long length followed by that many bytes. The position is reset
		/// from the length after every pack, so missing packs, packs with no loaded mods and mods
		/// that read less than was written all leave the stream aligned for the next pack.
		/// </summary>
		private void ReadModsData(ExtendedSaveMetadata.SaveMetadataPack[] packs, Stream stream, StringBuilder loggerStringBuilder)
		{
			foreach (var pack in packs)
			{
				using (var reader = new StateBinaryReader(stream, true))
				{
					var length = reader.ReadLong();
					var position = stream.Position;
					if (!pack.Missing)
					{
						// Mods are read in the order GetModsForPack returns them, which must match
						// the order used when saving; the section has no per-mod markers.
						var mods = LazyManager<ModManager>.Current.GetModsForPack(pack.Id);
						if (mods.Count > 0)
						{
							using (var encoder = LZ4Stream.Decode(stream, null, true))
							{
								using (var reader2 = new StateBinaryReader(encoder, false))
								{
									using (new SaveSerializerLogger(loggerStringBuilder, pack.Id.ToString(), stream))
									{
										for (var i = 0; i < mods.Count; i++)
										{
											mods[i].Read(reader2);
										}
									}
								}
							}
						}
					}

					// Skips to the section end however much was consumed. For an empty section the
					// length is 0 and the position stays where it is.
					stream.Position = position + length;
				}
			}
		}

		/// <summary>
		/// Binds the instance's Read and Write now; the type argument only supplies the tag.
		/// </summary>
		private void Register<T>(IStateSerializable item) => Register<T>(item.Read, item.Write);

		private void Register<T>(Action<StateBinaryReader> readAction, Action<StateBinaryWriter> writeAction) =>
			Register(typeof(T).Name, readAction, writeAction);

		/// <summary>
		/// Names are used as log tags, and duplicates are not rejected.
		/// </summary>
		private void Register(string name, Action<StateBinaryReader> readAction, Action<StateBinaryWriter> writeAction) => _items.Add(new SaveSerializerItem
		{
			Name = name,
			ReadAction = readAction,
			WriteAction = writeAction
		});

		/// <summary>
		/// Jumps over the metadata block using the length written by WriteMetadata, leaving the
		/// stream at the compressed body.
		/// </summary>
		private void SkipMetadata(Stream stream)
		{
			using var reader = new StateBinaryReader(stream, true);
			var length = reader.ReadLong();
			stream.Seek(length, SeekOrigin.Current);
		}

		/// <summary>
		/// Writes every registered item into one LZ4 stream through a 50 MB buffer, so the many
		/// small writes from items reach the encoder in large chunks.
		/// </summary>
		private void WriteBodyData(Stream stream, StringBuilder loggerStringBuilder)
		{
			using (var encoder = LZ4Stream.Encode(stream, null, true))
			{
				using (var encoderBuffered = new BufferedStream(encoder, 50 * 1024 * 1024))
				{
					using (var writer = new StateBinaryWriter(encoderBuffered, true))
					{
						foreach (var item in _items)
						{
							using (new SaveSerializerLogger(loggerStringBuilder, item.Name, encoderBuffered))
							{
								item.WriteAction(writer);
							}
						}
					}

					// Pushes the remaining buffered bytes into the encoder before the encoder is
					// disposed and finishes its output.
					encoderBuffered.Flush();
				}
			}
		}

		/// <summary>
		/// Writes one section per pack in metadata order, each behind an 8-byte length placeholder.
		/// A pack with no loaded mods gets a length of 0, which ReadModsData skips.
		/// </summary>
		private void WriteModsData(ExtendedSaveMetadata.SaveMetadataPack[] packs, Stream stream, StringBuilder loggerStringBuilder)
		{
			foreach (var pack in packs)
			{
				stream.Seek(8, SeekOrigin.Current);
				var position = stream.Position;
				var mods = LazyManager<ModManager>.Current.GetModsForPack(pack.Id);
				if (mods.Count > 0)
				{
					using (var encoder = LZ4Stream.Encode(stream, null, true))
					{
						using (var writer = new StateBinaryWriter(encoder, true))
						{
							using (new SaveSerializerLogger(loggerStringBuilder, pack.Id.ToString(), stream))
							{
								for (var i = 0; i < mods.Count; i++)
								{
									mods[i].Write(writer);
								}
							}
						}
					}
				}

				// Despite its name this is the section end. The value stored is end minus start,
				// which is the compressed size without the prefix.
				var length = stream.Position;
				stream.Position = position - 8;
				using (var writer = new StateBinaryWriter(stream, true))
				{
					writer.WriteLong(length - position);
				}
				stream.Position = length;
			}
		}

		/// <summary>
		/// One body entry: a log tag plus the callbacks that read and write that system's state.
		/// </summary>
		private class SaveSerializerItem
		{
			public string Name { get; set; }
			public Action<StateBinaryReader> ReadAction { get; set; }
			public Action<StateBinaryWriter> WriteAction { get; set; }
		}

		/// <summary>
		/// On dispose, emits the collected report as one Unity log entry with CRLF normalised to
		/// LF.
		/// </summary>
		private class StringBuilderWrapper : IDisposable
		{
			private readonly StringBuilder _stringBuilder;

			public StringBuilderWrapper(StringBuilder stringBuilder)
			{
				_stringBuilder = stringBuilder;
			}

			public void Dispose() => Debug.Log(_stringBuilder.Replace("\r\n", "\n").ToString());
		}
	}
}
