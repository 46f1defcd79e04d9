/*
 * Transfer amount modes; Float aliases Partial (1), None is 0.
 */
namespace QuateRel.Tracks.Tasks;

public enum TransferMode
{
    None,
    Partial,
    Full,
    Float = Partial
}
