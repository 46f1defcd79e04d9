/*
 * Building whose shared data is read as TrackBridgeSharedData; the getter casts the inherited
 * _sharedData, which throws for another type.
 */
using UnityEngine;
using QuateRel.Audio;
using QuateRel.Buildings;
using QuateRel.Lofting;
using QuateRel.Researches;
using QuateRel.Serialization;
namespace QuateRel.Tracks {
  public abstract class TrackBridge : Building {
    public TrackBridgeSharedData SharedData {
      get {
        return (TrackBridgeSharedData)_sharedData;
      }
      set {
        _sharedData = value;
      }
    }
  }
}
