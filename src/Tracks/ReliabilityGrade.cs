/*
 * Five reliability grades, ascending from VeryLow (0) to VeryHigh (4).
 */
namespace QuateRel.Tracks;

public enum ReliabilityGrade 
{
    VeryLow,
    Low,
    Normal,
    High,
    VeryHigh
}
