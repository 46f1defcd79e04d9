/*
 * Wraps BinaryWriter for the state format. Ints are written as zigzag-encoded varints, while the
 * other numeric types use BinaryWriter's fixed-width encoding. Strings use BinaryWriter's
 * length-prefixed form with UTF-8 and no byte-order mark, and the encoding throws on invalid
 * surrogate characters.
 */
using System;
using System.IO;
using System.Text;

namespace QuateRel.Serialization
{
public sealed class StateBinaryWriter : IDisposable
{
  private readonly BinaryWriter _writer;

  public StateBinaryWriter(Stream output, bool leaveOpen)
  {
    this._writer = new BinaryWriter(output, new UTF8Encoding(false, true), leaveOpen);
  }

  public Stream Stream => this._writer.BaseStream;

  public void WriteString(string value) => this._writer.Write(value);

  public void WriteBool(bool value) => this._writer.Write(value);

  public void WriteShort(short value) => this._writer.Write(value);

  /// <summary>
  /// Zigzag keeps small negative numbers short: 0→0, -1→1, 1→2, -2→3. The varint then uses 7 bits
  /// per byte. For example, 300 becomes 600, written as bytes 0xD8 and 0x04.
  /// </summary>
  public void WriteInt(int value) => this.WriteVarInt32(StateBinaryWriter.EncodeZigZag(value));

  public void WriteLong(long value) => this._writer.Write(value);

  public void WriteULong(ulong value) => this._writer.Write(value);

  public void WriteFloat(float value) => this._writer.Write(value);

  public void WriteDouble(double value) => this._writer.Write(value);

  public void WriteByte(byte value) => this._writer.Write(value);

  public void WriteBytes(byte[] buffer) => this._writer.Write(buffer);

  private void WriteVarInt32(uint value)
  {
    // Each byte carries the low 7 bits, with the high bit set while more bytes follow.
    while (value > (uint) sbyte.MaxValue)
    {
      this._writer.Write((byte) (value & (uint) sbyte.MaxValue | 128U));
      value >>= 7;
    }
    this._writer.Write((byte) value);
  }

  /// <summary>
  /// The arithmetic shift value &gt;&gt; 31 gives all ones for negative input, which flips the bits
  /// of the shifted value.
  /// </summary>
  private static uint EncodeZigZag(int value) => (uint) (value << 1 ^ value >> 31);

  public void Dispose() => this._writer.Dispose();
}
}
