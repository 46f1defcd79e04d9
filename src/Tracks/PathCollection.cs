using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using QuateRel.Audio;
using QuateRel.Buildings;
using QuateRel.Lofting;
using QuateRel.Researches;
using QuateRel.Serialization;
namespace QuateRel.Tracks {
  /// <summary>Queue-like Collection feeding a circular buffer behind the curtain</summary>
  public class PathCollection {
    /// <summary>Number of elements.</summary>
    /// <remarks>Circular index to an internal buffer. Resizable.</remarks>
    public int Count { get; private set; }

    /// <summary>Get or set element at Index.</summary>
    /// <param name="index">Index of element.</param>
    /// <returns>Element at the given index.</returns>
    /// <exception cref="IndexOutOfRangeException"></exception>
    public TrackConnection this[int index] {
      get {
        if (!ContainsIndex(index)) {
          throw new IndexOutOfRangeException();
        }
        return _items[GetItemIndex(index)];
      }
      set {
        if (!ContainsIndex(index)) {
          throw new IndexOutOfRangeException();
        }
        _items[GetItemIndex(index)] = value;
      }
    }

    /// <summary>Get the last index of this Collection.</summary>
    /// <returns>Index of the front of the Collection.</returns>
    public int FrontIndex {
      get {
        // Logical indices are unbounded and may go negative; with RearIndex -2 and Count 3 the
        // front is 0.
        return (RearIndex + Count) - 1;
      }
    }
    
    /// <summary>Get the first index of this Collection.</summary>
    /// <returns>Index of the rear of the Collection.</returns>
    public int RearIndex { get; private set; }

    /// <summary>
    /// Add a new element to the collection at the Front index.
    /// </summary>
    /// <param name="connection">Element to be added.</param>
    public void AddToFront(TrackConnection connection) {
      if (connection == null) {
        throw new ArgumentNullException();
      }
      if (Count == _items.Length) {
        Resize();
      }
      // The slot after the last element is the front; the modulo in GetItemIndex wraps it onto the
      // buffer.
      _items[GetItemIndex(RearIndex + Count)] = connection;
      Count++;
    }

    /// <summary>
    /// Add new element(s) to front of the buffer.
    /// </summary>
    /// <param name="connections">Collection of Connections to be Added.</param>
    /// <param name="startIndex">Index at which to begin Adding.</param>
    public void AddToFront(IList<TrackConnection> connections, int startIndex) {
      for (var i = startIndex; i < connections.Count; i++) {
        AddToFront(connections[i]);
      }
    }

    public void AddToRear(TrackConnection connection) {
      if (connection == null) {
        throw new ArgumentNullException();
      }
      if (Count == _items.Length) {
        Resize();
      }
      // Writing goes below RearIndex, so indices can go negative; GetItemIndex folds them back
      // into range.
      _items[GetItemIndex(RearIndex - 1)] = connection;
      RearIndex--;
      Count++;
    }

    /// <summary>
    /// Add new element(s) to the rear of the buffer.
    /// </summary>
    /// <param name="connections">Collection of Connections to be Added.</param>
    /// <param name="startIndex">Index at which to begin Adding.</param>
    public void AddToRear(IList<TrackConnection> connections, int startIndex) {
      for (var i = startIndex; i < connections.Count; i++) {
        AddToRear(connections[i]);
      }
    }

    /// <summary>
    /// Reset / Clear the collection.
    /// </summary>
    public void Clear() {
      // Old slots keep their references; only the window is reset.
      RearIndex = 0;
      Count = 0;
    }

    /// <summary>
    /// Whether a connection exists at an index in the collection.
    /// </summary>
    public bool ContainsIndex(int index) {
      return index >= RearIndex && index < RearIndex + Count;
    }

    /// <summary>Read from a file.</summary>
    public void Read(StateBinaryReader reader) {
      // Read order must match Write: count, rear index, buffer length, then one surrogate per
      // slot.
      Count = reader.ReadInt();
      RearIndex = reader.ReadInt();
      _items = new TrackConnection[reader.ReadInt()];
      for (var i = 0; i < _items.Length; i++) {
        var surrogate = reader.ReadTrackConnectionSurrogate();
        // A zero TrackId marks an empty slot, which stays null.
        if (surrogate.TrackId != 0) {
          _items[i] = TrackConnectionSurrogate.FindTrackConnection(surrogate, true);
        }
      }
    }

    /// <summary>
    /// Set the new front of the track.
    /// </summary>
    /// <param name="newFrontIndex">New index of the front of the track.</param>
    /// <exception cref="IndexOutOfRangeException">If the indexer is out of range.</exception>
    public void ShrinkFront(int newFrontIndex) {
      if (!ContainsIndex(newFrontIndex)) {
        throw new IndexOutOfRangeException();
      }
      // Keeps elements up to and including newFrontIndex; shrinking to the current front removes
      // nothing.
      Count -= FrontIndex - newFrontIndex;
    }

    /// <summary>
    /// Set the new head of the track. Shrinking from the rear.
    /// </summary>
    /// <param name="newRearIndex">New index of the rear of the track.</param>
    /// <exception cref="IndexOutOfRangeException">If the indexer is out of range.</exception>
    public void ShrinkRear(int newRearIndex) {
      if (!ContainsIndex(newRearIndex)) {
        throw new IndexOutOfRangeException();
      }
      // The element at newRearIndex stays and becomes the new rear.
      Count -= newRearIndex - RearIndex;
      RearIndex = newRearIndex;
    }

    /// <summary>Write to a file.</summary>
    /// <param name="writer">The writer object.</param>
    public void Write(StateBinaryWriter writer) {
      writer.WriteInt(Count);
      writer.WriteInt(RearIndex);
      writer.WriteInt(_items.Length);
      // Every slot is written, including ones outside the live window, so the buffer layout
      // round-trips.
      foreach (var t in _items) {
        writer.WriteTrackConnectionSurrogate(TrackConnectionSurrogate.FromTrackConnection(t));
      }
    }

    /// <summary>
    /// Get the actual index of an element.
    /// </summary>
    /// <param name="index">Index starting from head of the list.</param>
    /// <returns>Index within the bounds of the internal buffer.</returns>
    private int GetItemIndex(int index, TrackConnection[] items = null) {
      if (items == null) {
        items = _items;
      }
      // C# remainder keeps the sign of the dividend, so -1 % 4 gives -1; adding the length maps it
      // to 3.
      var result = index % items.Length;
      if (result < 0) {
        result = items.Length + result;
      }
      return result;
    }
    /// <summary>
    /// Send debug log of contents.
    /// </summary>
    private void Log() {
      var headIndex = GetItemIndex(RearIndex);
      var tailIndex = GetItemIndex((RearIndex + Count) - 1);
      var indexes = Enumerable.Range(RearIndex, Count).Select(x => GetItemIndex(x)).ToList();
      Debug.Log(string.Join("", Enumerable.Range(0, _items.Length).Select(x => {
        if (x == headIndex) {
          return "H";
        }
        if (x == tailIndex) {
          return "T";
        }
        return indexes.Contains(x) && _items[x] != null ? "■" : "□";

      }).ToArray()));
  
    }
    /// <summary>
    /// Expand the internal buffer size by doubling.
    /// </summary>
    private void Resize() {
      // Doubling keeps Count below capacity until the next fill, so each add stays cheap on
      // average.
      var items = new TrackConnection[_items.Length * 2];
      for (var i = RearIndex; i <= RearIndex + Count - 1; i++) {
        // Each logical index is re-mapped with the new length, because its wrapped slot changes
        // when the buffer grows.
        items[GetItemIndex(i, items)] = _items[GetItemIndex(i)];
      }
      _items = items;
    }

    private TrackConnection[] _items = new TrackConnection[4];
  }
}
