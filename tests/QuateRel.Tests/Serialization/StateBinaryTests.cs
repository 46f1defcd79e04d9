/*
 * Round-trips values through StateBinaryWriter and StateBinaryReader. Ints are zigzag varints,
 * nullables carry a flag byte, and length-prefixed blocks can be skipped on seekable and GZip
 * streams. It also checks that SchemaVersionCollection writes versions from game and mod
 * assemblies.
 */
using System;
using System.IO;
using System.IO.Compression;
using QuateRel.Modding;
using QuateRel.Serialization;
using Xunit;

namespace QuateRel.Tests.Serialization {
	public class StateBinaryTests {
		[Fact]
		public void IntsAreZigZagVarIntsAndNullablesCarryAFlag() {
			var stream = new MemoryStream();
			using (var writer = new StateBinaryWriter(stream, true)) {
				writer.WriteInt(-1);
				writer.WriteInt(300);
				writer.WriteInt(int.MinValue);
				writer.WriteInt(int.MaxValue);
				writer.WriteNullableInt(null);
				writer.WriteNullableString("é");
				writer.WriteNullableFloat(1.5f);
			}
			var bytes = stream.ToArray();
			// Zigzag maps -1 to 1, one byte. It maps 300 to 600, which splits into 0x58 with the
			// continuation bit set (0xD8) and then 4.
			Assert.Equal(new byte[] { 1, 0xD8, 0x04 }, bytes[..3]);
			// MinValue and MaxValue take 5 bytes each. Null is a lone flag byte, "é" is a flag, a
			// length byte and 2 UTF-8 bytes, and the float is a flag plus 4 bytes.
			Assert.Equal(3 + 5 + 5 + 1 + 4 + 5, bytes.Length);

			stream.Position = 0;
			using var reader = new StateBinaryReader(stream, false);
			Assert.Equal(new[] { -1, 300, int.MinValue, int.MaxValue }, new[] { reader.ReadInt(), reader.ReadInt(), reader.ReadInt(), reader.ReadInt() });
			Assert.Null(reader.ReadNullableInt());
			Assert.Equal("é", reader.ReadNullableString());
			Assert.Equal(1.5f, reader.ReadNullableFloat());
		}

		[Fact]
		public void LengthPrefixLetsAReaderSkipABlockOnEitherKindOfStream() {
			Action<StateBinaryWriter> block = w => { w.WriteInt(300); w.WriteString("block"); };

			var seekable = new MemoryStream();
			using (var writer = new StateBinaryWriter(seekable, true)) {
				writer.WriteWithLengthPrefix(block);
				writer.WriteInt(7);
			}
			seekable.Position = 0;
			using (var reader = new StateBinaryReader(seekable, false)) {
				// On the seekable stream the prefix is read as a long and the whole block is
				// skipped.
				reader.Skip(reader.ReadLong());
				Assert.Equal(7, reader.ReadInt());
			}

			var packed = new MemoryStream();
			using (var writer = new StateBinaryWriter(new GZipStream(packed, CompressionLevel.Fastest, true), false)) {
				writer.WriteWithLengthPrefix(block);
				writer.WriteInt(7);
			}
			packed.Position = 0;
			using (var reader = new StateBinaryReader(new GZipStream(packed, CompressionMode.Decompress), false)) {
				// The prefix holds the block size, 8: 2 bytes for 300, then 1 length byte and 5
				// bytes for "block".
				Assert.Equal(2 + 6, reader.ReadInt());
				// Skipping the 2 bytes of 300 works even though a GZip stream cannot seek.
				reader.Skip(2);
				Assert.Equal("block", reader.ReadString());
				Assert.Equal(7, reader.ReadInt());
			}
		}
	}

	[Collection("Engine")]
	public class SchemaVersionCollectionTests {
		[SchemaVersion(3)]
		private class ModType {
		}

		[Fact]
		public void WrittenVersionsComeFromTheGameAndModAssembliesAndUnknownTypesReadAsZero() {
			// Registering the test assembly makes ModType's version 3 part of what is written.
			LazyManager<ModAssemblyTracker>.Current.Add(typeof(ModType).Assembly);
			var stream = new MemoryStream();
			using (var writer = new StateBinaryWriter(stream, true)) {
				new SchemaVersionCollection().Write(writer);
			}
			stream.Position = 0;
			var read = new SchemaVersionCollection();
			using (var reader = new StateBinaryReader(stream, false)) {
				read.Read(reader);
			}
			Assert.Equal(1, read.Get<BudgetPeriod>());
			Assert.Equal(3, read.Get<ModType>());
			// Company gets no version from what was read, so it reads as 0.
			Assert.Equal(0, read.Get<Company>());
		}
	}
}
