/*
 * Maps the table dbt_items through a small data-class model and tests it against MariaDB, using
 * the connection from the collection fixture. ItemKey holds the key, ItemData the other columns,
 * Item joins them through DataClassBase, and ItemList loads, saves and deletes lists of Item. The
 * tests cover load, change, replace, add, save and delete, saves guarded by an updates counter
 * column, and reading nullable members.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using Xunit;

namespace Utilities.Database.Tests
{
    public class ItemKey : DataClassFields
    {
        private int id;

        /// <summary>
        /// "{0}" takes the column prefix "it_", giving it_Id as in the CREATE TABLE below.
        /// </summary>
        [DatabaseInteger("{0}Id", 4)]
        public int Id { get => id; set => SetValue(ref id, value); }
    }

    public class ItemData : DataClassFields
    {
        private string name = string.Empty;
        private decimal amount;
        private int cnt;

        /// <summary>
        /// The length 30 matches VARCHAR(30), and 9, 2 below match DECIMAL(9,2).
        /// </summary>
        [DatabaseString("{0}Name", 30)]
        public string Name { get => name; set => SetValue(ref name, value); }

        [DatabaseDecimal("{0}Amount", 9, 2)]
        public decimal Amount { get => amount; set => SetValue(ref amount, value); }

        [DatabaseInteger("{0}Cnt", 4)]
        public int Cnt { get => cnt; set => SetValue(ref cnt, value); }
    }

    /// <summary>
    /// Carries no column attributes; its members are handed to ReadValues directly.
    /// </summary>
    public class NullableData : DataClassFields
    {
        private int? cnt;
        private DayOfWeek? day;

        public int? Cnt { get => cnt; set => SetValue(ref cnt, value); }

        public DayOfWeek? Day { get => day; set => SetValue(ref day, value); }
    }

    /// <summary>A caller's data class: one row of dbt_items, mapped through DataClassBase.</summary>
    public class Item : DataClassBase, IDataClass, IDataClass<ItemKey, ItemData>
    {
        /// <summary>
        /// Maps table dbt_items with column prefix it_.
        /// </summary>
        public Item() : base("dbt_", "items", "it_", string.Empty) { }

        public ItemKey Key { get; set; } = new ItemKey();
        public ItemData Data { get; set; } = new ItemData();
        public ItemKey KeyRef => Key;
        public ItemData DataRef => Data;

        /// <summary>
        /// Copies key and data from another instance; src is cast, so it must be an Item.
        /// </summary>
        public void Assign(object src, bool invokePropertyChanged)
        {
            Key.Assign(((Item)src).Key, invokePropertyChanged);
            Data.Assign(((Item)src).Data, invokePropertyChanged);
        }

        void IDataClass.FilterFields(FilterColumnsEventArgs args, DatabaseOperations operation) => FilterFields(args, operation);
        /// <summary>
        /// These wrappers turn the base results into booleans: true when some operation ran, and
        /// for the counting calls only when exactly one row matched.
        /// </summary>
        public bool SaveToDB(IConnectionWithTransaction con, Func<int, int, bool> onUpdateCounterMismatch = null) => SaveToDB(con, Key, Data, onUpdateCounterMismatch) != DatabaseOperation.None;
        public bool SaveToDB(IConnectionWithTransaction con, ref PreparedCommand existsCmd, ref PreparedCommand insertCmd, ref PreparedCommand updateCmd, Func<int, int, bool> onUpdateCounterMismatch = null)
            => SaveToDB(con, Key, Data, ref existsCmd, ref insertCmd, ref updateCmd, onUpdateCounterMismatch) != DatabaseOperation.None;
        public bool ExistsInDB(IConnectionWithTransaction con) => ExistsInDB(con, Key, out _) == 1;
        public bool ExistsInDB(IConnectionWithTransaction con, out int counterValue) => ExistsInDB(con, Key, out counterValue) == 1;
        public bool ExistsInDB(IConnectionWithTransaction con, ref PreparedCommand existsCmd) => ExistsInDB(con, Key, out _, ref existsCmd) == 1;
        public bool ExistsInDB(IConnectionWithTransaction con, out int counterValue, ref PreparedCommand existsCmd) => ExistsInDB(con, Key, out counterValue, ref existsCmd) == 1;
        public bool InsertIntoDB(IConnectionWithTransaction con) => InsertIntoDB(con, Key, Data) != DatabaseOperation.None;
        public bool InsertIntoDB(IConnectionWithTransaction con, ref PreparedCommand insertCmd) => InsertIntoDB(con, Key, Data, ref insertCmd) != DatabaseOperation.None;
        public bool UpdateDB(IConnectionWithTransaction con) => UpdateDB(con, Key, Data) != DatabaseOperation.None;
        public bool UpdateDB(IConnectionWithTransaction con, ref PreparedCommand updateCmd) => UpdateDB(con, Key, Data, ref updateCmd) != DatabaseOperation.None;
        public bool LoadFromDB(IConnectionWithTransaction con) => LoadFromDB(con, Key, Data) != DatabaseOperation.None;
        public bool LoadFromDB(IConnectionWithTransaction con, ref PreparedCommand selectCmd) => LoadFromDB(con, Key, Data, ref selectCmd) != DatabaseOperation.None;
        public bool DeleteFromDB(IConnectionWithTransaction con) => DeleteFromDB(con, Key) == 1;
        public bool DeleteFromDB(IConnectionWithTransaction con, ref PreparedCommand deleteCmd) => DeleteFromDB(con, Key, ref deleteCmd) == 1;

        /// <summary>
        /// Reads the key columns and then the data columns from one record, with pos carrying the
        /// column index between them. The selected columns must come in that order.
        /// </summary>
        public void ExecuteLoadFromDB(IDataRecord reader, IDataClassFields key, IEnumerable<MemberInfo> keyMembers, IDataClassFields data, IEnumerable<MemberInfo> dataMembers)
        {
            int pos = 0;
            key.ReadValues(reader, this, keyMembers, ref pos);
            data.ReadValues(reader, this, dataMembers, ref pos);
        }
    }

    public class ItemList : DataClassListTemplate<Item, ItemKey, ItemData>
    {
        public ItemList() : base("dbt_", "items", "it_") { }

        protected override Item CreateItem() => new Item();
    }

    [Collection("MariaDB")]
    public class DataClassListTests
    {
        private readonly ConnectionWithTransaction con;

        public DataClassListTests(MariaDb db) => con = db.Con;

        private int Count() => con.LoadIntFromDB("SELECT COUNT(*) FROM dbt_items");

        private decimal Amount(int id) => con.LoadDecimalFromDB("SELECT it_Amount FROM dbt_items WHERE it_Id = ?", parameters: new DBParameterValue[] { id });

        /// <summary>
        /// Recreates the table so each test starts from rows 1 "eins" 1.5 and 2 "zwei" 2.5, both
        /// with it_Cnt 0.
        /// </summary>
        private void CreateItems()
        {
            con.ExecuteNonQuery("DROP TABLE IF EXISTS dbt_items");
            con.ExecuteNonQuery("CREATE TABLE dbt_items (it_Id INT PRIMARY KEY, it_Name VARCHAR(30), it_Amount DECIMAL(9,2), it_Cnt INT)");
            con.ExecuteNonQuery("INSERT INTO dbt_items VALUES (?, ?, ?, ?), (?, ?, ?, ?)", new DBParameterValue[] { 1, "eins", 1.5m, 0, 2, "zwei", 2.5m, 0 });
        }

        [Fact]
        public void DataClassList_LoadsChangesSavesAndDeletesRows()
        {
            CreateItems();

            var list = new ItemList();
            // Loads the rows matching the SQL tail, two here; the list is unmodified right after
            // loading.
            Assert.Equal(2, list.LoadFromDB(con, "ORDER BY it_Id", null));
            Assert.Equal(new[] { "eins", "zwei" }, new[] { list[0].Data.Name, list[1].Data.Name });
            Assert.False(list.IsModified);

            var replacement = new Item();
            replacement.Key.Id = 2;
            replacement.Data.Name = "zwo";
            // Replacing an element marks the list modified.
            list[1] = replacement;
            Assert.True(list.IsModified);
            list[0].Data.Amount = 10m;
            var item = new Item();
            item.Key.Id = 3;
            item.Data.Name = "drei";
            list.Add(item);
            // Three rows are written: the changed row 1, the replaced row 2 and the new row 3.
            Assert.Equal(3, list.SaveToDB(con));
            Assert.Equal(10m, Amount(1));
            Assert.Equal(new[] { "eins", "zwo", "drei" }, con.LoadStringListFromDB("SELECT it_Name FROM dbt_items ORDER BY it_Id"));
            Assert.Equal(3, Count());

            var some = new ItemList();
            // The tail can carry a WHERE clause with parameters; deleting removes just the one row
            // loaded.
            Assert.Equal(1, some.LoadFromDB(con, "WHERE it_Name = ?", new DBParameterValue[] { "drei" }));
            Assert.Equal(1, some.DeleteFromDB(con));
            Assert.Equal(2, Count());
        }

        [Fact]
        public void SaveToDB_WithUpdatesCounter_LeavesARowSavedElsewhereUnlessTheCallerAgrees()
        {
            CreateItems();
            var mine = new ItemList();
            var theirs = new ItemList();
            // Both lists get the same options, with it_Cnt as the updates counter; each loads row
            // 1 with counter 0.
            mine.Options = theirs.Options = mine.Options with { UpdatesCounterColumn = "Cnt" };
            mine.LoadFromDB(con, "WHERE it_Id = ?", new DBParameterValue[] { 1 });
            theirs.LoadFromDB(con, "WHERE it_Id = ?", new DBParameterValue[] { 1 });

            theirs[0].Data.Amount = 5m;
            // The first save succeeds and moves the row on in the database past the counter value
            // mine still holds.
            Assert.Equal(1, theirs.SaveToDB(con));
            mine[0].Data.Amount = 7m;
            // Mine's save meets a counter mismatch, and the callback's false refuses the
            // overwrite, so nothing is saved and the amount stays 5.
            Assert.Equal(0, mine.SaveToDB(con, (expected, inDb, args) => false));
            Assert.Equal(5m, Amount(1));
            // With the callback agreeing, the overwrite goes through; it_Cnt ends at 2 after the
            // two saves that succeeded.
            Assert.Equal(1, mine.SaveToDB(con, (expected, inDb, args) => true));
            Assert.Equal(7m, Amount(1));
            Assert.Equal(2, con.LoadIntFromDB("SELECT it_Cnt FROM dbt_items WHERE it_Id = ?", parameters: new DBParameterValue[] { 1 }));
        }

        [Fact]
        public void ReadValues_FillsNullableMembersFromColumnsWithValues()
        {
            // A DataTable reader stands in for a database record, with int values in columns named
            // like the mapped ones.
            var table = new DataTable();
            table.Columns.Add("it_Cnt", typeof(int));
            table.Columns.Add("it_Day", typeof(int));
            table.Rows.Add(5, 3);
            using var reader = table.CreateDataReader();
            reader.Read();

            var data = new NullableData();
            int pos = 0;
            // pos starts at 0 and the members are read in the order given. The int 3 turns into
            // DayOfWeek.Wednesday, since Sunday is 0.
            data.ReadValues(reader, new Item(), new MemberInfo[] { typeof(NullableData).GetProperty(nameof(NullableData.Cnt)), typeof(NullableData).GetProperty(nameof(NullableData.Day)) }, ref pos);

            Assert.Equal(5, data.Cnt);
            Assert.Equal(DayOfWeek.Wednesday, data.Day);
        }
    }
}
