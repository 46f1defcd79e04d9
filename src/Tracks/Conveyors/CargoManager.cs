using UnityEngine;
using QuateRel;
using QuateRel.AssetLoading;
using QuateRel.Buildings;
using QuateRel.Cities;
using QuateRel.Game;
using QuateRel.Serialization;
using QuateRel.Tools;
using QuateRel.Tracks.Pipes;
using QuateRel.Tracks.Rails;
using QuateRel.UI;

namespace QuateRel.Tracks.Conveyors
{
    /// <summary>
    /// Represents the <see cref="ConveyorCargo" /> manager.
    /// </summary>
    [SchemaVersion(1)]
    internal class CargoManager
    {

    }
}
