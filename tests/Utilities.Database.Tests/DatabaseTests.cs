/*
 * Runs the database helpers against one MariaDB connection from the collection's MariaDb fixture,
 * covering parameter binding, single and list loads, a rolled-back transaction, the WHERE
 * builders, column metadata, DDL conversion and the attributes that map fields to columns. Tests
 * that need a table call CreateTable first, which drops and recreates it, so each run starts from
 * an empty table. Each test uses its own table name, so no test reads another's rows. The
 * attribute tests at the end read from an in-memory DataTable, and two of them bind values to
 * commands on the shared connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MySqlConnector;
using Utilities.Booking;
using Utilities.Collections;
using Utilities.Data;
using Utilities.Globalization;
using Utilities.Optional;
using Xunit;

namespace Utilities.Database.Tests
{
    /// <summary>
    /// The collection attribute ties this class to the MariaDb fixture the constructor receives,
    /// and xUnit runs the classes of one collection one after another.
    /// </summary>
    [Collection("MariaDB")]
    public class DatabaseTests
    {
        /// <summary>
        /// Taken from the fixture; no test in this class disposes it.
        /// </summary>
        private readonly ConnectionWithTransaction con;

        public DatabaseTests(MariaDb db) => con = db.Con;

        /// <summary>
        /// Dropping first lets a rerun start from an empty table of the given shape. The create
        /// must not return -1, the value ExecuteNonQuery gives for a failing statement.
        /// </summary>
        private void CreateTable(string name, string columns)
        {
            con.ExecuteNonQuery("DROP TABLE IF EXISTS " + name);
            Assert.NotEqual(-1, con.ExecuteNonQuery("CREATE TABLE " + name + " (" + columns + ")"));
        }

        [Fact]
        public void Connect_UsesTheSettingsClassAndConnectionString()
        {
            // With true as the second argument the test expects a connection that is already open.
            using var dbCon = DatabaseFactory.Connect(MariaDb.Db, true);

            Assert.IsType<MySqlConnection>(dbCon);
            Assert.Equal(ConnectionState.Open, dbCon.State);
            // The wrapper is built with a null transaction, and the system is detected from the
            // connection alone.
            Assert.Same(DatabaseManagementSystem.MySQL, DBUtils.GetDatabaseManagementSystem(new ConnectionWithTransactionWrapper(dbCon, null)));
        }

        [Fact]
        public void ExecuteNonQueryAndLoadFromDB_BindTheParameters()
        {
            CreateTable("dbt_values", "id INT PRIMARY KEY, name VARCHAR(20), amount DECIMAL(9,2)");

            // Each ? takes the next array value in order, so six values fill two rows of three
            // columns. Ints, strings and decimals convert implicitly to DBParameterValue.
            Assert.Equal(2, con.ExecuteNonQuery("INSERT INTO dbt_values VALUES (?, ?, ?), (?, ?, ?)", new DBParameterValue[] { 1, "eins", 1.5m, 2, "zwei", 2.25m }));
            Assert.Equal(2, con.LoadIntFromDB("SELECT id FROM dbt_values WHERE name = ?", parameters: new DBParameterValue[] { "zwei" }));
            Assert.Equal(2.25m, con.LoadDecimalFromDB("SELECT amount FROM dbt_values WHERE id = ?", parameters: new DBParameterValue[] { 2 }));
            Assert.True(con.LoadStringFromDB("SELECT name FROM dbt_values WHERE id = ?", out var name, new DBParameterValue[] { 1 }));
            Assert.Equal("eins", name);
            Assert.Equal(new[] { "eins", "zwei" }, con.LoadStringListFromDB("SELECT name FROM dbt_values WHERE amount > ? ORDER BY id", new DBParameterValue[] { 1m }));
            // With ids 1 and 2 present, the next free id is expected to be 3.
            Assert.Equal(3, con.GetNextAvailableId("dbt_values", "id"));
            Assert.True(con.TableExists("dbt_values"));
            // a failing statement (duplicate key) reports -1 instead of throwing
            Assert.Equal(-1, con.ExecuteNonQuery("INSERT INTO dbt_values VALUES (?, ?, ?)", new DBParameterValue[] { 1, "doppelt", 0m }));
        }

        [Fact]
        public void LoadFromDB_RangesEmptyResultsAndFailures()
        {
            CreateTable("dbt_rows", "id INT PRIMARY KEY");
            // Ids 0 to 4 match their row positions, so the range 1..3 picks the second through
            // fourth rows.
            con.ExecuteNonQuery("INSERT INTO dbt_rows VALUES (?), (?), (?), (?), (?)", new DBParameterValue[] { 0, 1, 2, 3, 4 });

            // both bounds of the row range are inclusive
            Assert.Equal(new[] { 1, 2, 3 }, con.LoadListFromDB("SELECT id FROM dbt_rows ORDER BY id", null, r => r.GetInt32(0), new Range<int>(1, 3)));
            // no row is a success with the default value; only a failing query gives None
            Assert.Equal(7, con.LoadOptionalIntFromDB("SELECT id FROM dbt_rows WHERE id > ?", 7, parameters: new DBParameterValue[] { 9 }).Reduce(0));
            // Selecting a column that does not exist makes the query fail, and the test expects
            // that failure as None rather than an exception.
            Assert.True(con.LoadOptionalIntFromDB("SELECT nosuchcolumn FROM dbt_rows").IsNone);
        }

        [Fact]
        public void AddParameter_NamesTheMarkersInOrderAndRejectsASurplusValue()
        {
            using var cmd = con.CreateCommand();
            cmd.CommandText = "SELECT ? - ?";
            // AddParameters turns each ? in CommandText into a numbered named marker as it binds,
            // so 5 goes to @par0, 2 to @par1, and the scalar is 3.
            cmd.AddParameters(5, 2);

            Assert.Equal("SELECT @par0 - @par1", cmd.CommandText);
            Assert.Equal(3L, Convert.ToInt64(cmd.ExecuteScalar()));
            // Both markers are already taken, so a third value has no ? left and is rejected.
            Assert.Throws<ArgumentException>(() => cmd.AddParameter(3));
        }

        [Fact]
        public void RollbackTransaction_UndoesTheStatementsSinceBegin()
        {
            CreateTable("dbt_tx", "id INT PRIMARY KEY");
            // A second connection, opened with a transaction begun at once, so the insert below
            // happens inside that transaction and not on the shared con.
            using (var tx = ConnectionWithTransaction.Create(MariaDb.Db, ConnectionWithTransactionFlags.Open | ConnectionWithTransactionFlags.BeginTransaction))
            {
                Assert.Equal(1, tx.ExecuteNonQuery("INSERT INTO dbt_tx VALUES (?)", new DBParameterValue[] { 1 }));
                Assert.Equal(RollbackResult.Success, tx.RollbackTransaction());
            }

            // Read through the shared connection after the block, the table is empty, so the
            // insert did not outlast the rollback.
            Assert.Equal(0, con.LoadIntFromDB("SELECT COUNT(*) FROM dbt_tx"));
        }

        [Fact]
        public void QueryBuilder_WhereClausesSelectTheMatchingRows()
        {
            CreateTable("dbt_query", "id INT PRIMARY KEY, name VARCHAR(20)");
            con.ExecuteNonQuery("INSERT INTO dbt_query VALUES (?, ?), (?, ?), (?, ?), (?, ?), (?, ?)", new DBParameterValue[] { 1, "Anna", 2, "Hans", 3, "Jana", 4, "Otto", 5, "Stefan" });

            var pars = new List<DBParameterValue>();
            // All three builders append to the same pars list in call order, matching the order of
            // their ? markers in the joined text. With false passed, AN matches Anna, Hans, Jana
            // and Stefan. The id range 2 to 5 removes Anna, and id not 3 removes Jana, which
            // leaves Hans and Stefan.
            string where = con.WhereIncludes(pars, "name", "AN", false) + " AND " + con.WhereBetween(pars, "id", 2, 5) + " AND " + con.WhereUnequals(pars, "id", 3);
            Assert.Equal(new[] { "Hans", "Stefan" }, con.LoadStringListFromDB("SELECT name FROM dbt_query WHERE " + where + " ORDER BY id", pars));

            var p1 = new List<DBParameterValue>();
            var p2 = new List<DBParameterValue>();
            // Each leaf carries its own parameter list, and | joins them into one OR clause whose
            // Parameters follow the marker order of Query. Name Otto or id 1 gives Anna and Otto.
            WhereClause clause = new WhereClauseLeaf(con.WhereEquals(p1, "name", "Otto", true), p1) | new WhereClauseLeaf(con.WhereEquals(p2, "id", 1), p2);
            Assert.Equal(new[] { "Anna", "Otto" }, con.LoadStringListFromDB("SELECT name FROM dbt_query WHERE " + clause.Query + " ORDER BY id", clause.Parameters));
        }

        [Fact]
        public void QueryBuilder_RangesWithAnExclusiveBoundKeepBothBounds()
        {
            CreateTable("dbt_range", "id INT PRIMARY KEY, name VARCHAR(20)");
            con.ExecuteNonQuery("INSERT INTO dbt_range VALUES (?, ?), (?, ?), (?, ?), (?, ?)", new DBParameterValue[] { 1, "A", 2, "B", 3, "C", 4, "D" });

            var pars = new List<DBParameterValue>();
            // With both bounds exclusive, A and D drop out and B and C remain.
            string where = con.WhereBetween(pars, "name", new Range<string>("A", "D", StringComparer.Ordinal, BoundType.Exclusive, BoundType.Exclusive), true);
            Assert.Equal(new[] { "B", "C" }, con.LoadStringListFromDB("SELECT name FROM dbt_range WHERE " + where + " ORDER BY id", pars));

            pars.Clear();
            where = con.WhereBetween<int>(pars, "id", new Range<int?>(1, 4, Comparer<int?>.Default, BoundType.Inclusive, BoundType.Exclusive), v => v);
            Assert.Equal(new[] { "A", "B", "C" }, con.LoadStringListFromDB("SELECT name FROM dbt_range WHERE " + where + " ORDER BY id", pars));
        }

        [Fact]
        public void WhereMergedStringIncludes_FindsTextAcrossTheColumnBoundaryAndKeepsTheCaseWhenAsked()
        {
            // BINARY makes these columns compare case-sensitively in MySQL, so the builder's case
            // flag, not the column collation, decides the matches.
            CreateTable("dbt_merged", "id INT PRIMARY KEY, part1 VARCHAR(5) BINARY, part2 VARCHAR(5) BINARY");
            con.ExecuteNonQuery("INSERT INTO dbt_merged VALUES (?, ?, ?), (?, ?, ?)", new DBParameterValue[] { 1, "xxxAb", "cDyyy", 2, "Abc", "zzzzz" });
            string[] columns = { "part1", "part2" };
            int[] lengths = { 5, 5 };

            var pars = new List<DBParameterValue>();
            // The two 5-character columns are searched as one 10-character text. Row 1 reads
            // xxxAbcDyyy, which holds abcd when case is ignored. Row 2 reads Abczzzzz and does
            // not.
            string where = con.WhereMergedStringIncludes(pars, columns, lengths, "abcd", false);
            Assert.Equal(new[] { "xxxAb" }, con.LoadStringListFromDB("SELECT part1 FROM dbt_merged WHERE " + where + " ORDER BY id", pars));

            pars.Clear();
            where = con.WhereMergedStringIncludes(pars, columns, lengths, "Ab", true);
            Assert.Equal(new[] { "xxxAb", "Abc" }, con.LoadStringListFromDB("SELECT part1 FROM dbt_merged WHERE " + where + " ORDER BY id", pars));
        }

        [Fact]
        public void WhereClause_ASharedNodeStaysUnchangedAndAnEmptySearchGivesNone()
        {
            CreateTable("dbt_where", "id INT PRIMARY KEY, name VARCHAR(20)");
            con.ExecuteNonQuery("INSERT INTO dbt_where VALUES (?, ?), (?, ?), (?, ?)", new DBParameterValue[] { 1, "Anna", 2, "Hans", 3, "Otto" });
            WhereClause NameIs(string name)
            {
                var p = new List<DBParameterValue>();
                return new WhereClauseLeaf(con.WhereEquals(p, "name", name, true), p);
            }

            var p1 = new List<DBParameterValue>();
            var p2 = new List<DBParameterValue>();
            // shared is combined into two further clauses. The third query checks that building
            // hans and otto left shared's text and parameters unchanged, so it still excludes only
            // ids 1 and 4.
            WhereClause shared = new WhereClauseLeaf(con.WhereUnequals(p1, "id", 1), p1) & new WhereClauseLeaf(con.WhereUnequals(p2, "id", 4), p2);
            WhereClause hans = shared & NameIs("Hans");
            WhereClause otto = shared & NameIs("Otto");
            Assert.Equal(new[] { "Hans" }, con.LoadStringListFromDB("SELECT name FROM dbt_where WHERE " + hans.Query, hans.Parameters));
            Assert.Equal(new[] { "Otto" }, con.LoadStringListFromDB("SELECT name FROM dbt_where WHERE " + otto.Query, otto.Parameters));
            Assert.Equal(new[] { "Hans", "Otto" }, con.LoadStringListFromDB("SELECT name FROM dbt_where WHERE " + shared.Query + " ORDER BY id", shared.Parameters));

            // An empty or null search term yields no clause at all, rather than one that matches
            // every row.
            Assert.True(con.WhereIncludes("name", "", false).IsNone);
            Assert.True(con.WhereIncludes(new[] { "name" }, null, false).IsNone);
        }

        [Fact]
        public void TableColumnInfoList_ReadsTheColumnsOfATable()
        {
            CreateTable("dbt_columns", "id INT PRIMARY KEY, name VARCHAR(20), amount DECIMAL(9,2)");

            // Metadata is read from the live table, and ordinals count from 0 in declaration
            // order.
            var columns = TableColumnInfoList.Create(con, "dbt_columns");

            Assert.Equal(new[] { "id", "name", "amount" }, columns.Select(c => c.ColumnName));
            Assert.Equal(new[] { 0, 1, 2 }, columns.Select(c => c.ColumnOrdinal));
            Assert.Equal(new[] { typeof(int), typeof(string), typeof(decimal) }, columns.Select(c => c.FieldType));
            // Asking for ID finds the column id, so the lookup ignores case.
            Assert.True(columns.FindColumn("ID").IsKey);
            Assert.Equal(20, columns.FindColumn("name").ColumnSize);
        }

        [Fact]
        public void ConvertCreateTable_GivesDdlThatMySqlRuns()
        {
            con.ExecuteNonQuery("DROP TABLE IF EXISTS dbt_converted");
            // The input carries a // line comment and a collate clause, and the converted text
            // must run as is on the MariaDB connection.
            string ddl = DBUtils.ConvertCreateTable(con, string.Join("\n",
                "create table dbt_converted (",
                "  id      smallint not null, // key",
                "  kind    tinyint,",
                "  name    varchar(30) collate Latin1_General_CS_AS,",
                "  amount  decimal(9,2),",
                "  primary key (id)",
                ");"));

            Assert.NotEqual(-1, con.ExecuteNonQuery(ddl));
            var columns = TableColumnInfoList.Create(con, "dbt_converted");
            Assert.Equal(new[] { "id", "kind", "name", "amount" }, columns.Select(c => c.ColumnName));
            // amount keeps the 9 of decimal(9,2). id and kind, declared smallint and tinyint, are
            // expected to come back with precisions 7 and 5.
            Assert.Equal(new[] { 7, 5, 9 }, new[] { "id", "kind", "amount" }.Select(c => columns.FindColumn(c).NumericPrecision));
        }

        [Fact]
        public void ArrayAttributes_ReadAndWriteEveryColumnForAShortList()
        {
            // One row holds three int columns, three string columns and a trailing int, so pos
            // shows where each attribute stops reading.
            var table = new DataTable();
            foreach (var name in new[] { "i0", "i1", "i2", "s0", "s1", "s2", "next" })
                table.Columns.Add(name, name[0] == 's' ? typeof(string) : typeof(int));
            table.Rows.Add(1, 2, 3, "a", "b", "c", 9);
            using var reader = table.CreateDataReader();
            reader.Read();
            var ints = new DatabaseIntegerArrayAttribute(new[] { "i0", "i1", "i2" }, 4);
            var strings = new DatabaseStringArrayAttribute(new[] { "s0", "s1", "s2" }, 10);
            // The lists hold two elements each, one fewer than the three columns each attribute
            // maps.
            object intList = new List<int> { 0, 0 };
            object stringList = new List<string> { "", "" };

            int pos = 0;
            // Each attribute reads its three columns from pos and moves pos past them, but fills
            // only the elements the list already has. The values 3 and c are dropped, and pos ends
            // at column 6, which holds 9.
            ints.ModifyValueFromReader(reader, ref pos, ref intList, null, "", "");
            strings.ModifyValueFromReader(reader, ref pos, ref stringList, null, "", "");
            Assert.Equal(new[] { 1, 2 }, intList);
            Assert.Equal(new[] { "a", "b" }, stringList);
            Assert.Equal(9, reader.GetInt32(pos));

            using var cmd = con.CreateCommand();
            cmd.CommandText = "SELECT ?, ?, ?, ?, ?, ?, ?";
            pos = 0;
            // Writing back, each attribute binds all three of its markers and fills the missing
            // third element with 0 or an empty string. pos then points at the seventh ?, which
            // takes 9.
            ints.SetCommandParameters(intList, cmd, ref pos, null, "", "");
            strings.SetCommandParameters(stringList, cmd, ref pos, null, "", "");
            cmd.SetParameterValue(ref pos, 9);
            using var written = cmd.ExecuteReader();
            written.Read();
            Assert.Equal(new[] { "1", "2", "0", "a", "b", "", "9" }, Enumerable.Range(0, 7).Select(i => Convert.ToString(written.GetValue(i))));
        }

        [Fact]
        public void SetParameterArrayTruncated_KeepsTheSignOfANegativeValue()
        {
            using var cmd = con.CreateCommand();
            cmd.CommandText = "SELECT ?";
            int pos = 0;
            // The expected -345.67 shows the last two arguments cutting the value to five digits,
            // two of them decimals. The leading 12 and the trailing 8 are dropped rather than
            // rounded, and the sign stays.
            cmd.SetParameterArrayTruncated(ref pos, new[] { -12345.678m }, 0, 0, 0, 5, 2);

            Assert.Equal(-345.67m, Convert.ToDecimal(((IDataParameter)cmd.Parameters[0]).Value));
        }

        [Fact]
        public void YearMonthAsString_ReadsBackWhatItWroteInItsFormat()
        {
            // Format returns parameter values and Parse takes column values as an object array, so
            // each round trip feeds the first formatted value back in.
            var fourDigits = new DatabaseYearMonthAsStringAttribute("ym") { FormatString = "MMyyyy" };
            // With a two-digit year, YearMod decides the century on reading, and the year is
            // expected to come back unchanged.
            var twoDigits = new DatabaseYearMonthAsStringAttribute("ym") { FormatString = "MMyy", YearMod = 50 };

            Assert.Equal(new YearMonth(2024, 3), fourDigits.Parse(new object[] { fourDigits.Format(new YearMonth(2024, 3))[0].Value }));
            Assert.Equal(new YearMonth(2035, 3), twoDigits.Parse(new object[] { twoDigits.Format(new YearMonth(2035, 3))[0].Value }));
        }

        [Fact]
        public void OptionalDecimalAttribute_NamesItsColumnAndReadsADecimal()
        {
            // The column name is a format string in which {0} takes the prefix passed to
            // GetColumnNames.
            var attr = new DatabaseOptionalDecimalAttribute("{0}Amount", 9, 2);

            Assert.Equal(new[] { "it_Amount" }, attr.GetColumnNames(null, "it_", ""));
            Assert.Equal(1.5m, ((Option<decimal>)attr.Parse(new object[] { 1.5m })).Reduce(0m));
        }

        [Fact]
        public void AmountOfMoneyAttributes_AnUnknownCurrencyCodeReadsAsTheDefaultCurrency()
        {
            // All four money attributes get USD as the default currency in their last argument.
            var attributes = new DatabaseParseFormatAttribute[]
            {
                new DatabaseAmountOfMoneyAttribute("a", "c", "USD"), new DatabaseNetAmountOfMoneyAttribute("a", "c", "USD"),
                new DatabaseGrossAmountOfMoneyAttribute("a", "c", "USD"), new DatabaseTaxAmountOfMoneyAttribute("a", "c", "USD")
            };

            // An empty currency code in the second column value is expected to parse as USD for
            // each attribute.
            foreach (var attr in attributes)
                Assert.Equal(Currency.USD, ((IAmountOfMoney)attr.Parse(new object[] { 2m, "" })).Currency);
        }
    }
}
