/*
 * How windows are arranged to fit: Tile or Cascade.
 */
namespace QuateRel.UI;

public enum FitWindowStrategy
{
    Tile,
    Cascade
}
