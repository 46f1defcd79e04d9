/*
 * Wraps BinaryReader with UTF-8 encoding. Ints are stored as zigzag-encoded 7-bit varints, while
 * longs, floats, doubles and other primitives use BinaryReader's fixed-width little-endian form,
 * and strings its length-prefixed form.
 */
using System;
using System.IO;
using System.Text;

namespace QuateRel.Serialization
{
	public sealed class StateBinaryReader : IDisposable
	{
		private readonly BinaryReader _reader;

		/// <summary>
		/// When leaveOpen is false, disposing this reader also closes input.
		/// </summary>
		public StateBinaryReader(Stream input, bool leaveOpen)
		{
			_reader = new BinaryReader(input, new UTF8Encoding(), leaveOpen);
		}

		public Stream Stream => _reader.BaseStream;

		public string ReadString() => _reader.ReadString();

		public bool ReadBool() => _reader.ReadBoolean();

		public short ReadShort() => _reader.ReadInt16();

		public int ReadInt() => DecodeZigZag(ReadVarInt32());

		public long ReadLong() => _reader.ReadInt64();

		public ulong ReadULong() => _reader.ReadUInt64();

		public float ReadFloat() => _reader.ReadSingle();

		public double ReadDouble() => _reader.ReadDouble();

		public byte ReadByte() => _reader.ReadByte();

		/// <summary>
		/// Fills the whole buffer one byte at a time. BinaryReader.ReadByte throws
		/// EndOfStreamException if the stream ends first.
		/// </summary>
		public void ReadBytes(byte[] buffer)
		{
			for (var i = 0; i < buffer.Length; i++)
			{
				buffer[i] = _reader.ReadByte();
			}
		}

		private uint ReadVarInt32()
		{
			ulong result = 0;
			var num = 0;
			byte b;
			do
			{
				b = _reader.ReadByte();
				// Each byte adds its low seven bits, lowest group first, and a high bit means
				// another byte follows. Example: 0xAC 0x02 gives 44 | (2 << 7) = 300.
				result |= (ulong)(((b & 0x7F) << (7 * num++)));
			}
			while (b > 0x7F);

			return (uint)result;
		}

		/// <summary>
		/// Undoes zigzag: even values map to non-negative numbers and odd values to negative ones.
		/// Example: 300 becomes 150, and 3 becomes 1 ^ -1 = -2.
		/// </summary>
		private static int DecodeZigZag(uint result) => (int)(result >> 1) ^ -(int)(result & 1);

		public void Dispose() => _reader.Dispose();
	}
}
