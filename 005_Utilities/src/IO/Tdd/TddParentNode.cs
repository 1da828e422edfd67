/*
 * Container node that holds an ordered child list and optional start and end markers. Rendering
 * writes the start marker line, then the children one level deeper, then the end marker, which
 * gets a comma when a sibling follows. Without markers, the children are written inline at the
 * same level. Children are looked up by name, and the first match wins. They can be appended
 * freely, or only when their name is new.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Utilities.Optional;

namespace Utilities.IO.Tdd
{
    public class TddParentNode : TddNode
    {
        private List<TddNode> mNodes;
        private readonly string mStartMarker;
        private readonly string mEndMarker;
        /// <summary>
        /// True when either marker has non-whitespace text. It controls the wrapper lines, the
        /// extra indent, and how hasNext is passed on to the children.
        /// </summary>
        private readonly bool mHasMarkers;

        #region Indizierer
        public TddNode this[int pos] => mNodes[pos];

        public Option<TddNode> this[string name] => Nodes.FirstOrNone(n => n.Name == name);
        #endregion

        #region Properties
        protected IEnumerable<TddNode> Nodes => mNodes;

        public override object Content => Nodes;
        #endregion

        #region Methoden
        public void Append(params TddNode[] newNodes)
        {
            // A null array is ignored. Otherwise the given node references are added as they are.
            if (newNodes is null)
                return;

            mNodes.AddRange(newNodes);
        }

        public void AppendOnce(params TddNode[] newNodes)
        {
            if (newNodes is null)
                return;

            foreach (TddNode node in newNodes)
            {
                // Contains sees the nodes added earlier in this loop, so a name repeated within
                // one call is added only once.
                if (!this.Contains(node.Name))
                    mNodes.Add(node);
            }
        }

        public void Clear()
        {
            mNodes.Clear();
        }

        public bool Contains(string name) => Nodes.Any(n => n.Name == name);
        #endregion

        #region Constructors
        public TddParentNode(string name, string startMarker, string endMarker, params TddNode[] newNodes)
            : base(name)
        {
            mNodes = new List<TddNode>();

            mStartMarker = startMarker;
            mEndMarker = endMarker;
            // TddIncludedNodes passes empty markers, so it gets false here.
            mHasMarkers = !String.IsNullOrWhiteSpace(mStartMarker) || !String.IsNullOrWhiteSpace(mEndMarker);

            this.Append(newNodes);
        }
        #endregion

        public override TddNode DeepCopy()
        {
            // The copy keeps the runtime class, so a TddHashNode or TddSequenceNode stays one,
            // and gets its own list of copied children.
            TddParentNode result = (TddParentNode)MemberwiseClone();
            result.mNodes = new List<TddNode>();
            foreach (TddNode node in mNodes)
                result.Append(node.DeepCopy());

            return result;
        }

        public override string ToString(int level, TddOptions options, bool hasNext)
        {
            StringBuilder sb = new StringBuilder();
            ToString(level, options, sb, hasNext);
            return sb.ToString();
        }

        public override void ToString(int level, TddOptions options, StringBuilder sb, bool hasNext)
        {
            if (options is null)
                throw new ArgumentNullException(nameof(options));

            if (sb is null)
                throw new ArgumentNullException(nameof(sb));

            // Example: a hash named A at level 0 holding two values writes "A": { and a newline,
            // then the values at level 1 with hasNext true and then false, then } on its own line.
            if (mHasMarkers)
            {
                sb.Append('\t', level);
                if (!String.IsNullOrEmpty(Name))
                    sb.Append($"\"{Name}\": ");
                sb.AppendLine(mStartMarker);
            }

            int nextLevel = mHasMarkers ? level + 1 : level;

            for (int i = 0; i < mNodes.Count; i++)
            {
                // A child gets a comma unless it is last. The last child of a markerless group
                // inherits the group's hasNext, because its items stand directly in the parent's
                // list.
                bool nextNext = i + 1 < mNodes.Count || !mHasMarkers && hasNext;
                mNodes[i].ToString(nextLevel, options, sb, nextNext);
            }

            if (mHasMarkers)
            {
                sb.Append('\t', level);
                sb.Append(mEndMarker);
                if (hasNext) sb.Append(",");
                sb.AppendLine();
            }
        }

        public override void ToString(int level, TddOptions options, Action<string> append, bool hasNext)
        {
            if (append is null)
                throw new ArgumentNullException(nameof(append));

            string indent = new string('\t', level);

            // Mirrors the StringBuilder overload, but writes through the callback and ends lines
            // with a bare newline character instead of AppendLine.
            if (mHasMarkers)
            {
                append(indent);
                if (!String.IsNullOrEmpty(Name))
                    append($"{Name}: ");
                append(mStartMarker);
                append("\n");
            }

            int nextLevel = mHasMarkers ? level + 1 : level;

            for (int i = 0; i < mNodes.Count; i++)
            {
                bool nextNext = i + 1 < mNodes.Count || !mHasMarkers && hasNext;
                mNodes[i].ToString(nextLevel, options, append, nextNext);
            }

            if (mHasMarkers)
            {
                append(indent);
                append(mEndMarker);
                if (hasNext) append(",");
                append("\n");
            }
        }
    }
}
