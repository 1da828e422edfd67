/*
 * Copies rows from one table into another through a SQL Server session temp table, rewriting the
 * copied rows with an UPDATE on the way. CopyUsingTempTable runs four statements in order: select
 * into, update, insert and drop. After each one it fills a caller-supplied ProgressInfoArgs and
 * raises ProgressInfo. OnProgressInfo clears that instance after every raise, so one instance
 * serves all four reports.
 */
#region Using Directives

using System;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

#endregion

namespace Utilities.Database.SqlServer
{
    #region ProgressInfoArgs

    public class ProgressInfoArgs<T> : ListEventArgs<T>
    {
        /// <summary>
        /// Flags a message that opens one object's block of messages; it is cleared after each
        /// raise, so it must be set again for every message that needs it.
        /// </summary>
        public bool ObjektStart { get; set; }
        public bool ObjektEnde { get; set; }
        public string Message { get; set; }

        public ProgressInfoArgs()
        {
            Message = string.Empty;
            ObjektStart = false;
            ObjektEnde = false;
        }

    }

    #endregion

    public class CopyTableRows<T>
    {
        #region ProgressInfo-Event

        [SuppressMessage("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances", Justification = "I think it's okay ...")]
        public event EventHandler<ProgressInfoArgs<T>> ProgressInfo;

        /// <summary>
        /// Raises through a local copy of the delegate, so a handler removed between the null check
        /// and the call cannot make it null. It then clears Message, both flags and LastException,
        /// so the next report starts blank even when no handler is attached.
        /// </summary>
        protected void OnProgressInfo(ProgressInfoArgs<T> args)
        {
            EventHandler<ProgressInfoArgs<T>> progressInfo = ProgressInfo;
            if (progressInfo != null)
                progressInfo(this, args);
            args.Message = string.Empty;
            args.ObjektStart = false;
            args.ObjektEnde = false;
            args.LastException = null;
        }
        #endregion

        #region ctor

        public CopyTableRows()
        {
        }

        #endregion

        /// <summary>
        /// Returns the number of rows inserted into tblDest. whereClause may be empty but not null,
        /// and it is appended verbatim, so it must carry its own WHERE keyword. updates is the text
        /// after SET. For example, tblSource "Kunden", whereClause "WHERE Id &gt; 10" and updates
        /// "Status = 0" copy the matching rows with Status set to 0. All statements share one
        /// command and run in trans.
        /// </summary>
        public int CopyUsingTempTable(IDbConnection con, IDbTransaction trans, string tblSource, string tblDest,
            string whereClause, string updates, ProgressInfoArgs<T> args)
        {
            if (con == null)
                throw new ArgumentNullException("con");
            if (string.IsNullOrWhiteSpace(tblSource))
                throw new ArgumentNullException("tblSource");
            if (string.IsNullOrWhiteSpace(tblDest))
                throw new ArgumentNullException("tblDest");
            if (whereClause == null)
                throw new ArgumentNullException("whereClause");
            if (string.IsNullOrWhiteSpace(updates))
                throw new ArgumentNullException("updates");
            if (args == null)
                throw new ArgumentNullException("args");

            CultureInfo cultureInfo = CultureInfo.CurrentCulture;

            using (IDbCommand cmd = con.CreateCommand())
            {
                cmd.Transaction = trans;

                // #tmptbl is a local temp table bound to this connection's session, so every later
                // step must run on the same con.
                cmd.CommandText = "SELECT * INTO #tmptbl FROM " + tblSource;
                if (!string.IsNullOrWhiteSpace(whereClause))
                    cmd.CommandText += " " + whereClause;

                int ret = cmd.ExecuteNonQuery();

                args.Message = string.Format(cultureInfo, "Temporäre Tabelle mit {0} Zeilen erzeugt", ret);
                OnProgressInfo(args);

                cmd.CommandText = "UPDATE #tmptbl SET " + updates;
                ret = cmd.ExecuteNonQuery();

                args.Message = string.Format(cultureInfo, "{0} Zeilen in der temporären Tabelle geändert", ret);
                OnProgressInfo(args);

                // fields müssen alle in gleicher Reihenfolge aufgezählt sein wie kopiert wird
                cmd.CommandText = "INSERT INTO " + tblDest + " SELECT * FROM #tmptbl;";
                // From here ret holds the insert count, and that count is the method's result; the
                // drop's count is not stored.
                ret = cmd.ExecuteNonQuery();

                args.Message = string.Format(cultureInfo, "{0} Zeilen in der Zieltabelle eingefügt", ret);
                OnProgressInfo(args);

                cmd.CommandText = "DROP TABLE #tmptbl;";
                cmd.ExecuteNonQuery();

                args.Message = "Temporäre Tabelle gelöscht";
                OnProgressInfo(args);

                return ret;
            }
        }

    }
}
