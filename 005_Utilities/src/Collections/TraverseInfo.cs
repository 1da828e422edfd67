using System.Collections.Generic;
using System.Collections.Immutable;

namespace Utilities.Collections
{
    /// <summary>
    /// Stores informations during traversing a tree structure like a <see cref="Menu"/>
    /// </summary>
    /// <typeparam name="T">The type to traverse</typeparam>
    public class TraverseInfo<T>
    {
        /// <summary>
        /// Gets the current node
        /// </summary>
        public T Node { get; }
        /// <summary>
        /// Gets desth of tree nodes
        /// </summary>
        public int Depth { get; }
        /// <summary>
        /// Gets a path to the current node from the tree node
        /// </summary>
        public IImmutableList<T> Path { get; }
        /// <summary>
        /// Creates a new <see cref="TraverseInfo{T}"/>
        /// </summary>
        /// <param name="node">The node</param>
        /// <param name="depth">The depth</param>
        /// <param name="path">THe path</param>
        public TraverseInfo(T node, int depth, IEnumerable<T> path)
        {
            Node = node;
            Depth = depth;
            // The path is copied into an immutable list, so later changes to the source sequence
            // do not affect this instance. A null path throws here.
            Path = path.ToImmutableList();
        }

        /// <summary>
        /// Creates a new <see cref="TraverseInfo{T}"/>
        /// </summary>
        /// <param name="node">The node</param>
        /// <param name="depth">The depth</param>
        /// <param name="path">THe path</param>
        public TraverseInfo(T node, int depth, IImmutableList<T> path)
        {
            Node = node;
            Depth = depth;
            // The immutable list is kept without copying. Depth is not checked against the path
            // length.
            Path = path;
        }
    }
}
