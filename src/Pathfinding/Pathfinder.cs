using System.Collections.Generic;

namespace QuateRel.Pathfinding
{
    /// <summary>
    /// Generic A* search. Subclasses say what a node's neighbours are (OpenCurrentNode, calling
    /// OpenNode for each), how long a node is, how far it is estimated to be from the goal, and
    /// which node is the goal. A search is PreFind, then Find (possibly spread over several calls
    /// with a step limit), then PostFind to read the path.
    /// </summary>
    public abstract class Pathfinder<T>
    {
        private readonly Dictionary<T, PathfinderNode<T>> _nodes;
        private readonly PriorityQueue<PathfinderNode<T>, float> _open = new PriorityQueue<PathfinderNode<T>, float>();
        private PathfinderNode<T> _found;
        private bool _finished;

        protected Pathfinder()
        {
            _nodes = new Dictionary<T, PathfinderNode<T>>(new ValueComparer(this));
        }

        /// <summary>
        /// The node expanded last; while a search is spread over several Find calls, following
        /// its Parent links gives the best partial path so far.
        /// </summary>
        public PathfinderNode<T> CurrentNode { get; private set; }

        /// <summary>
        /// Number of nodes expanded by the last search.
        /// </summary>
        public int NodesVisited { get; private set; }

        public T Origin { get; set; }

        /// <summary>
        /// Expands up to limit nodes, cheapest estimated total first. Returns true when the search
        /// is over: the goal was reached or nothing is left to expand.
        /// </summary>
        public virtual bool Find(int limit)
        {
            for (var step = 0; step < limit && !_finished; step++)
            {
                if (!TryTakeCheapest(out var current))
                {
                    _finished = true;
                    break;
                }

                current.IsClosed = true;
                CurrentNode = current;
                NodesVisited++;

                if (CheckCurrentNode(current))
                {
                    _found = current;
                    _finished = true;
                    break;
                }

                OpenCurrentNode(current);
            }

            return _finished;
        }

        /// <summary>
        /// Every node created by the last search, open and closed.
        /// </summary>
        public IEnumerable<PathfinderNode<T>> GetNodes()
        {
            return _nodes.Values;
        }

        /// <summary>
        /// Writes the path from Origin to the goal into result (cleared first). Returns false, with
        /// an empty result, when the last search found no path.
        /// </summary>
        public bool PostFind(List<T> result)
        {
            result.Clear();
            if (_found == null)
            {
                return false;
            }

            for (var node = _found; node != null; node = node.Parent)
            {
                AddValueToResult(node.Value, result);
            }

            result.Reverse();
            return true;
        }

        /// <summary>
        /// Forgets the previous search and opens the origin node.
        /// </summary>
        public virtual void PreFind()
        {
            _nodes.Clear();
            _open.Clear();
            _found = null;
            _finished = false;
            CurrentNode = null;
            NodesVisited = 0;

            var origin = CreateNode(null, Origin);
            _open.Enqueue(origin, origin.Distance);
        }

        /// <summary>
        /// Adds a path node's contribution to the result. PostFind calls this from the goal back to
        /// the origin and reverses the list afterwards, so multi-value contributions are added in
        /// reverse order too.
        /// </summary>
        protected virtual void AddValueToResult(T value, List<T> result)
        {
            result.Add(value);
        }

        /// <summary>
        /// True when the node is the goal.
        /// </summary>
        protected abstract bool CheckCurrentNode(PathfinderNode<T> current);

        protected abstract bool Equals(T value1, T value2);

        /// <summary>
        /// Cost from the origin to the end of value when reached from parent (null for the origin).
        /// </summary>
        protected virtual float GetDistance1(PathfinderNode<T> parent, T value)
        {
            return (parent != null ? parent.Distance1 : 0f) + GetLength(value);
        }

        /// <summary>
        /// Estimated cost from value to the goal.
        /// </summary>
        protected abstract float GetDistance2(T value);

        protected abstract int GetHashCode(T value);

        protected abstract float GetLength(T value);

        /// <summary>
        /// Called for every node created, after its distances are set; subclasses use it for
        /// tracing.
        /// </summary>
        protected virtual void OnNodeCreated(PathfinderNode<T> value)
        {
        }

        protected abstract void OpenCurrentNode(PathfinderNode<T> current);

        /// <summary>
        /// Offers value as reached from parent. A closed value is ignored; an open one is re-parented
        /// when this way is cheaper.
        /// </summary>
        protected void OpenNode(PathfinderNode<T> parent, T value)
        {
            if (_nodes.TryGetValue(value, out var node))
            {
                if (node.IsClosed)
                {
                    return;
                }

                var distance1 = GetDistance1(parent, value);
                if (distance1 < node.Distance1)
                {
                    node.Parent = parent;
                    node.Distance1 = distance1;
                    // The old queue entry stays behind and is skipped when taken, since its
                    // priority no longer matches.
                    _open.Enqueue(node, node.Distance);
                }

                return;
            }

            node = CreateNode(parent, value);
            _open.Enqueue(node, node.Distance);
        }

        private PathfinderNode<T> CreateNode(PathfinderNode<T> parent, T value)
        {
            var node = new PathfinderNode<T>(value)
            {
                Parent = parent,
                Distance1 = GetDistance1(parent, value),
                Distance2 = GetDistance2(value)
            };
            _nodes[value] = node;
            OnNodeCreated(node);
            return node;
        }

        private bool TryTakeCheapest(out PathfinderNode<T> node)
        {
            while (_open.TryDequeue(out node, out var priority))
            {
                if (!node.IsClosed && priority == node.Distance)
                {
                    return true;
                }
            }

            node = null;
            return false;
        }

        /// <summary>
        /// Lets the node table use the subclass's notion of equality.
        /// </summary>
        private class ValueComparer : IEqualityComparer<T>
        {
            private readonly Pathfinder<T> _pathfinder;

            public ValueComparer(Pathfinder<T> pathfinder)
            {
                _pathfinder = pathfinder;
            }

            public bool Equals(T x, T y) => _pathfinder.Equals(x, y);

            public int GetHashCode(T obj) => _pathfinder.GetHashCode(obj);
        }
    }
}
