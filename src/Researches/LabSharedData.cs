/*
 * Holds the Efficiency that divides the research day length for labs sharing it.
 */
using QuateRel.Buildings;

namespace QuateRel.Researches {
  public class LabSharedData : BuildingSharedData {
    public float Efficiency { get; set; }
  }
}
