namespace QuateRel.Pathfinding
{
    public abstract class Pathfinder<T>
    {
    }
}
