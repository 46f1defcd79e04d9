namespace QuateRel
{
    /// <summary>
    /// One search node of Pathfinder: the value it stands for, the node it was reached from,
    /// the cost so far (Distance1) and the estimate of the cost still to go (Distance2).
    /// </summary>
    public class PathfinderNode<T>
    {
        public PathfinderNode(T value)
        {
            Value = value;
        }

        public float Distance => Distance1 + Distance2;

        public float Distance1 { get; internal set; }

        public float Distance2 { get; internal set; }

        /// <summary>
        /// Set once the node has been taken from the open set and expanded; its cost is final.
        /// </summary>
        public bool IsClosed { get; internal set; }

        public PathfinderNode<T> Parent { get; internal set; }

        public T Value { get; }

        public override string ToString() => $"{Value} [{Distance1} + {Distance2}]";
    }
}
