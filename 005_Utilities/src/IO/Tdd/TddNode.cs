/*
 * Abstract base of the node tree. Each node has a name and content, renders itself at an indent
 * level to a string, a StringBuilder or an append callback, and can deep copy itself. The hasNext
 * flag tells a node whether a sibling follows it, so that it can emit a trailing comma. Shared
 * helpers write a tab-indented quoted key and an optionally quoted value.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using log4net;

namespace Utilities.IO.Tdd
{
    public abstract class TddNode
    {
        private readonly static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Properties
        public string Name { get; }

        public abstract object Content { get; }
        #endregion

        protected TddNode(string name)
        {
            Name = name;
        }

        public string ToString(TddOptions options, bool hasNext) => ToString(0, options, hasNext);

        /// <summary>
        /// Renders with the current culture, at indent level 0, and with no trailing comma.
        /// </summary>
        public override string ToString()
        {
            TddOptions options = new TddOptions(CultureInfo.CurrentCulture);
            return ToString(options, false);
        }

        public abstract string ToString(int level, TddOptions options, bool hasNext);

        public abstract void ToString(int level, TddOptions options, StringBuilder sb, bool hasNext);

        public abstract void ToString(int level, TddOptions options, Action<string> append, bool hasNext);

        public abstract TddNode DeepCopy();

        /// <summary>
        /// Writes level tabs, then the name and postfix inside one pair of quotes, then a colon and
        /// a space. For level 1, name x and postfix _y, this gives a tab followed by "x_y": and a
        /// space.
        /// </summary>
        protected static void AppendKey(int level, string name, string postfix, StringBuilder sb)
        {
            sb.Append('\t', level);
            sb.Append('\"');
            sb.Append(name);
            sb.Append(postfix);
            sb.Append("\": ");
        }

        /// <summary>
        /// This callback variant takes the indent as a ready string instead of a level.
        /// </summary>
        protected static void AppendKey(string indent, string name, string postfix, Action<string> append)
        {
            append.Invoke(indent);
            append.Invoke("\"");
            append.Invoke (name);
            append.Invoke(postfix);
            append.Invoke("\": ");
        }

        protected static void AppendValue(string value, StringBuilder sb, bool quoted = true)
        {
            if (quoted)
                sb.Append('\"');

            sb.Append(value);

            if (quoted)
                sb.Append('\"');
        }

        protected static void AppendValue(string value, Action<string> append, bool quoted = true)
        {
            if (quoted)
                append.Invoke("\"");

            append.Invoke(value);

            if (quoted)
                append.Invoke("\"");
        }
    }
}
