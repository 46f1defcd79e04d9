/*
 * Extension methods that read and write game state in a binary format, each Read mirroring its
 * Write field for field and in the same order. Collections are prefixed with a count written by
 * WriteInt. Nullable values carry a bool presence flag. Assets, buildings and track connections
 * are stored as integer ids, where 0 means none, and are resolved through AssetLibrary or
 * BuildingManager while reading, so those managers must hold their data before state is read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using QuateRel.Buildings;
using QuateRel.Tracks;

namespace QuateRel.Serialization
{
public static class StateBinaryReadWriteExtensions
{
  /// <summary>
  /// Reads the count, then lets the callback consume each element. Nothing is collected, so the
  /// callback must store what it reads.
  /// </summary>
  public static void ReadArray(this StateBinaryReader reader, Action<StateBinaryReader> read)
  {
    int count = reader.ReadInt();
    for (int index = 0; index < count; ++index)
      read(reader);
  }

  public static T[] ReadArray<T>(this StateBinaryReader reader, Func<StateBinaryReader, T> read)
  {
    int count = reader.ReadInt();
    // A negative count from a corrupt stream makes this array allocation throw OverflowException.
    T[] array = new T[count];
    for (int index = 0; index < count; ++index)
      array[index] = read(reader);
    return array;
  }

  /// <summary>
  /// Pairs with the IStateSerializable WriteArray overload. Each element is created with new T()
  /// and then fills itself from the reader.
  /// </summary>
  public static T[] ReadArray<T>(this StateBinaryReader reader) where T : IStateSerializable, new()
  {
    int count = reader.ReadInt();
    T[] array = new T[count];
    for (int index = 0; index < count; ++index)
    {
      T obj = new T();
      obj.Read(reader);
      array[index] = obj;
    }
    return array;
  }

  public static T ReadAsset<T>(this StateBinaryReader reader)
  {
    int index = reader.ReadInt();
    // Id 0 returns default, and any other id must exist in the library. TryReadAsset is the
    // forgiving variant.
    return index == 0 ? default (T) : Manager<AssetLibrary>.Current.Get<T>(index);
  }

  public static bool[] ReadBoolArray(this StateBinaryReader reader)
  {
    int length = reader.ReadInt();
    bool[] flagArray = new bool[length];
    for (int index = 0; index < length; ++index)
      flagArray[index] = reader.ReadBool();
    return flagArray;
  }

  public static TBuilding ReadBuilding<TBuilding>(this StateBinaryReader reader) where TBuilding : Building
  {
    int id = reader.ReadInt();
    // The explicit cast throws InvalidCastException if the id belongs to a building of another
    // type.
    return id == 0 ? default (TBuilding) : (TBuilding) LazyManager<BuildingManager>.Current.FindById(id);
  }

  public static Color32 ReadColor(this StateBinaryReader reader, bool readAlpha = false)
  {
    // Arguments evaluate left to right, so bytes come as r, g, b and then optional a. readAlpha
    // must match the writeAlpha used when writing, and alpha defaults to 255 otherwise.
    return new Color32(reader.ReadByte(), reader.ReadByte(), reader.ReadByte(), readAlpha ? reader.ReadByte() : (byte) 255);
  }

  public static Color[] ReadColorArray(this StateBinaryReader reader)
  {
    int length = reader.ReadInt();
    Color[] colorArray = new Color[length];
    // Colors are read without alpha, matching WriteColorArray, so they come back opaque and
    // quantized to byte precision.
    for (int index = 0; index < length; ++index)
      colorArray[index] = (Color) reader.ReadColor();
    return colorArray;
  }

  public static QuateRel.UI.FontIcon ReadFontIcon(this StateBinaryReader reader)
  {
    return new QuateRel.UI.FontIcon()
    {
      Font = (QuateRel.UI.FontIcon.FontIconFont) reader.ReadByte(),
      Symbol = reader.ReadString()
    };
  }

  public static int[] ReadIntArray(this StateBinaryReader reader)
  {
    int length = reader.ReadInt();
    int[] numArray = new int[length];
    for (int index = 0; index < length; ++index)
      numArray[index] = reader.ReadInt();
    return numArray;
  }

  public static float? ReadNullableFloat(this StateBinaryReader reader)
  {
    // A false flag means no value follows in the stream.
    return !reader.ReadBool() ? new float?() : new float?(reader.ReadFloat());
  }

  public static int? ReadNullableInt(this StateBinaryReader reader)
  {
    return !reader.ReadBool() ? new int?() : new int?(reader.ReadInt());
  }

  public static string ReadNullableString(this StateBinaryReader reader)
  {
    return !reader.ReadBool() ? null : reader.ReadString();
  }

  public static PerlinNoise ReadPerlinNoise(this StateBinaryReader reader)
  {
    // Object initializers run in textual order, which must match WritePerlinNoise.
    return new PerlinNoise()
    {
      SeedX = reader.ReadInt(),
      SeedZ = reader.ReadInt(),
      Scale = reader.ReadFloat(),
      OutputRange = reader.ReadVector2(),
      OutputMode = (NoiseOutputMode) reader.ReadByte(),
      Power = reader.ReadInt(),
      Absolute = reader.ReadBool()
    };
  }

  public static Person ReadPerson(this StateBinaryReader reader)
  {
    return new Person()
    {
      Name = reader.ReadString(),
      Type = (PersonType) reader.ReadByte()
    };
  }

  public static TrackConnection ReadTrackConnection(this StateBinaryReader reader)
  {
    // Resolved through BuildingManager. A missing track logs a warning and yields null.
    return TrackConnectionSurrogate.FindTrackConnection(reader.ReadTrackConnectionSurrogate());
  }

  public static TrackConnectionSurrogate ReadTrackConnectionSurrogate(this StateBinaryReader reader)
  {
    return new TrackConnectionSurrogate()
    {
      TrackId = reader.ReadInt(),
      ConnectionIndex = reader.ReadInt()
    };
  }

  public static Vector2 ReadVector2(this StateBinaryReader reader)
  {
    return new Vector2()
    {
      x = reader.ReadFloat(),
      y = reader.ReadFloat()
    };
  }

  public static Vector3 ReadVector3(this StateBinaryReader reader)
  {
    return new Vector3()
    {
      x = reader.ReadFloat(),
      y = reader.ReadFloat(),
      z = reader.ReadFloat()
    };
  }

  public static Voxel ReadVoxel(this StateBinaryReader reader)
  {
    // Transparency is read as a full int and the color with alpha, matching WriteVoxel.
    return new Voxel()
    {
      Transparency = (VoxelFace) reader.ReadInt(),
      Color = reader.ReadColor(true),
      IsLiquid = reader.ReadBool()
    };
  }

  public static Xyz ReadXyz(this StateBinaryReader reader)
  {
    return new Xyz()
    {
      X = reader.ReadInt(),
      Y = reader.ReadInt(),
      Z = reader.ReadInt()
    };
  }

  public static Xz ReadXz(this StateBinaryReader reader)
  {
    return new Xz()
    {
      X = reader.ReadInt(),
      Z = reader.ReadInt()
    };
  }

  public static Xz[] ReadXzArray(this StateBinaryReader reader)
  {
    int length = reader.ReadInt();
    Xz[] xzArray = new Xz[length];
    for (int index = 0; index < length; ++index)
      xzArray[index] = reader.ReadXz();
    return xzArray;
  }

  public static void Skip(this StateBinaryReader reader, long count)
  {
    // Consumes bytes one at a time through ReadByte.
    for (int index = 0; index < count; ++index)
      reader.ReadByte();
  }

  public static T TryReadAsset<T>(this StateBinaryReader reader)
  {
    int index = reader.ReadInt();
    T asset;
    // Unlike ReadAsset, an id the library cannot resolve yields default instead of failing.
    return index != 0 && Manager<AssetLibrary>.Current.TryGet<T>(index, out asset) ? asset : default (T);
  }

  public static void WriteArray<T>(this StateBinaryWriter writer, IList<T> list, Action<StateBinaryWriter, T> write)
  {
    writer.WriteInt(list.Count);
    for (int index = 0; index < list.Count; ++index)
      write(writer, list[index]);
  }

  public static void WriteArray<T>(this StateBinaryWriter writer, IList<T> values) where T : IStateSerializable
  {
    writer.WriteInt(values.Count);
    for (int index = 0; index < values.Count; ++index)
      values[index].Write(writer);
  }

  /// <summary>
  /// Writes the raw id, so callers pass 0 for no asset to match the readers.
  /// </summary>
  public static void WriteAsset(this StateBinaryWriter writer, int assetId) => writer.WriteInt(assetId);

  public static void WriteBoolArray(this StateBinaryWriter writer, IList<bool> values)
  {
    writer.WriteInt(values.Count);
    for (int index = 0; index < values.Count; ++index)
      writer.WriteBool(values[index]);
  }

  public static void WriteBuilding<TBuilding>(this StateBinaryWriter writer, TBuilding building) where TBuilding : Building
  {
    // The cast to UnityEngine.Object uses Unity's overloaded null check, so a destroyed building
    // is also written as 0.
    writer.WriteInt((UnityEngine.Object) (object) building != (UnityEngine.Object) null ? ((Building) building).Id : 0);
  }

  public static void WriteColor(this StateBinaryWriter writer, Color32 color, bool writeAlpha = false)
  {
    writer.WriteByte(color.r);
    writer.WriteByte(color.g);
    writer.WriteByte(color.b);
    // Alpha is written only on request. The matching ReadColor call must pass the same flag.
    if (!writeAlpha)
      return;
    writer.WriteByte(color.a);
  }

  public static void WriteColorArray(this StateBinaryWriter writer, IList<Color> values)
  {
    writer.WriteInt(values.Count);
    for (int index = 0; index < values.Count; ++index)
      writer.WriteColor((Color32) values[index]);
  }

  public static void WriteFontIcon(this StateBinaryWriter writer, QuateRel.UI.FontIcon icon)
  {
    writer.WriteByte((byte) icon.Font);
    writer.WriteString(icon.Symbol);
  }

  public static void WriteIntArray(this StateBinaryWriter writer, IList<int> values)
  {
    writer.WriteInt(values.Count);
    for (int index = 0; index < values.Count; ++index)
      writer.WriteInt(values[index]);
  }

  public static void WriteNullableFloat(this StateBinaryWriter writer, float? value)
  {
    writer.WriteBool(value.HasValue);
    if (!value.HasValue)
      return;
    writer.WriteFloat(value.Value);
  }

  public static void WriteNullableInt(this StateBinaryWriter writer, int? value)
  {
    writer.WriteBool(value.HasValue);
    if (!value.HasValue)
      return;
    writer.WriteInt(value.Value);
  }

  public static void WriteNullableString(this StateBinaryWriter writer, string value)
  {
    // Writes a presence flag first so ReadNullableString can tell null apart from any string.
    bool flag = value != null;
    writer.WriteBool(flag);
    if (!flag)
      return;
    writer.WriteString(value);
  }

  public static void WritePerlinNoise(this StateBinaryWriter writer, PerlinNoise value)
  {
    writer.WriteInt(value.SeedX);
    writer.WriteInt(value.SeedZ);
    writer.WriteFloat(value.Scale);
    writer.WriteVector2(value.OutputRange);
    writer.WriteByte((byte) value.OutputMode);
    writer.WriteInt(value.Power);
    writer.WriteBool(value.Absolute);
  }

  public static void WritePerson(this StateBinaryWriter writer, Person person)
  {
    writer.WriteString(person.Name);
    writer.WriteByte((byte) person.Type);
  }

  public static void WriteTrackConnection(this StateBinaryWriter writer, TrackConnection trackConnection)
  {
    // A null connection becomes track id 0 and index 0.
    writer.WriteTrackConnectionSurrogate(TrackConnectionSurrogate.FromTrackConnection(trackConnection));
  }

  public static void WriteTrackConnectionSurrogate(
    this StateBinaryWriter writer,
    TrackConnectionSurrogate trackConnectionSurrogate)
  {
    writer.WriteInt(trackConnectionSurrogate.TrackId);
    writer.WriteInt(trackConnectionSurrogate.ConnectionIndex);
  }

  public static void WriteVector2(this StateBinaryWriter writer, Vector2 vector)
  {
    writer.WriteFloat(vector.x);
    writer.WriteFloat(vector.y);
  }

  public static void WriteVector3(this StateBinaryWriter writer, Vector3 vector)
  {
    writer.WriteFloat(vector.x);
    writer.WriteFloat(vector.y);
    writer.WriteFloat(vector.z);
  }

  public static void WriteVoxel(this StateBinaryWriter writer, Voxel voxel)
  {
    writer.WriteInt((int) voxel.Transparency);
    writer.WriteColor(voxel.Color, true);
    writer.WriteBool(voxel.IsLiquid);
  }

  public static void WriteWithLengthPrefix(this StateBinaryWriter writer, Action<StateBinaryWriter> write)
  {
    // On a seekable stream, the method skips 8 bytes, writes the payload, goes back to write the
    // payload length as a long, and returns to the end. For example, starting at position 100 with
    // a 20-byte payload, the payload spans 108 to 128, the value 20 goes at 100, and the position
    // ends at 128.
    if (writer.Stream.CanSeek)
    {
      writer.Stream.Seek(8L, SeekOrigin.Current);
      long position1 = writer.Stream.Position;
      write(writer);
      long position2 = writer.Stream.Position;
      writer.Stream.Position = position1 - 8L;
      writer.WriteLong(position2 - position1);
      writer.Stream.Position = position2;
    }
    else
    {
      // Otherwise the payload is buffered in memory, its length is written with WriteInt, and the
      // bytes are copied after it.
      using (MemoryStream output = new MemoryStream())
      {
        using (StateBinaryWriter stateBinaryWriter = new StateBinaryWriter(output, false))
        {
          write(stateBinaryWriter);
          writer.WriteInt((int) output.Length);
          output.Position = 0L;
          output.CopyTo(writer.Stream);
        }
      }
    }
  }

  public static void WriteXyz(this StateBinaryWriter writer, Xyz xyz)
  {
    writer.WriteInt(xyz.X);
    writer.WriteInt(xyz.Y);
    writer.WriteInt(xyz.Z);
  }

  public static void WriteXz(this StateBinaryWriter writer, Xz xz)
  {
    writer.WriteInt(xz.X);
    writer.WriteInt(xz.Z);
  }

  public static void WriteXzArray(this StateBinaryWriter writer, IList<Xz> values)
  {
    writer.WriteInt(values.Count);
    for (int index = 0; index < values.Count; ++index)
      writer.WriteXz(values[index]);
  }
}
}
