/*
 * Four compass directions clockwise from North, valued 0 to 3.
 */
namespace QuateRel.Tools;

public enum Direction4
{
    North,
    East,
    South,
    West
}
