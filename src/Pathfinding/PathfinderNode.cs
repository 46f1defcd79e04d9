namespace QuateRel.Pathfinding
{
    public class PathfinderNode<T>
    {
    }
}
