/*
 * Eight compass directions clockwise from North, valued 0 to 7.
 */
namespace QuateRel.Tools;

public enum Direction8
{
    North,
    Northeast,
    East,
    Southeast,
    South,
    Southwest,
    West,
    Northwest
}
