/*
 * A train-specific smoke type that adds nothing to VehicleSmoke.
 */
using UnityEngine;
using QuateRel.UI;

namespace QuateRel.Tracks.Rails
{
    public class TrainSmoke : VehicleSmoke
    {
    }
}
