using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Data;

namespace Utilities.Database
{
    /// <summary>
    /// Attribut zum Markieren von Array-Eigenschaften, die per <see cref="DatabaseYearMonthDayAsStringAttribute"/> 
    /// markiert wurden.
    /// </summary>
    [AttributeUsage(System.AttributeTargets.Property)]
    [AllowedPropertyTypes(typeof(IList<YearMonthDay>))]
    public sealed class DatabaseYearMonthDayArrayAsStringsAttribute
        : DatabaseColumnAttribute
    {
        /// <summary>
        /// Spaltennamen der Arrayelemente.
        /// </summary>
        public ImmutableArray<string> ColumnNames { get; }

        /// <summary>
        /// Ggf. gültiger Offset zum Expandieren von Jahren.
        /// </summary>
        public int YearMod { get; set; }

        /// <summary>
        /// Ist null-Wert in der Datenbank erlaubt?
        /// </summary>
        public bool AllowNull { get; init; }

        /// <summary>
        /// String, der bei null rausgeschieben wird. Kann <see langword="null" /> sein.
        /// </summary>
        public string? WriteNullAs { get; set; } = string.Empty;

        /// <summary>
        /// Startindex des Arrays, an dem Daten aus der DB übernommen werden.
        /// </summary>
        public int StartIndex { get; init; }

        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="columnNames">Spaltennamen der Elemente des Arrays.</param>
        public DatabaseYearMonthDayArrayAsStringsAttribute(string[] columnNames)
        {
            ColumnNames = columnNames.ToImmutableArray();
            AllowNull = false;
            // The hooks make this attribute read and write one column per list element instead of
            // a single value.
            ModifyValueFromReader = ModifyValueFromReaderImpl;
            SetCommandParameters = SetCommandParametersImpl;
        }

        /// <summary>
        /// The names are not formatted or cached here; filtering by availability happens on every
        /// call.
        /// </summary>
        public override IImmutableList<string> GetColumnNames(IGetAvailableColumns getAvailableColumns, string columnNamePrefix, string columnNamePostfix)
            => FilterColumns(getAvailableColumns, ColumnNames, columnNamePrefix, columnNamePostfix);

        private void ModifyValueFromReaderImpl(
            IDataRecord reader,
            ref int pos,
            ref object value,
            IGetAvailableColumns getAvailableColumns,
            string columnNamePrefix, string columnNamePostfix)
        {
            var names = FilterColumns(getAvailableColumns, ColumnNames, columnNamePrefix, columnNamePostfix);

            // Both plain and nullable lists are accepted. A plain list gets MinValue for
            // unreadable cells, while a nullable list gets null.
            var list = value as IList<YearMonthDay>;
            var nullableList = value as IList<YearMonthDay?>;
            if (list == null && nullableList == null)
                throw new ArgumentException("Member ist keine YearMonthDay oder Nullable<YearMonthDay>-Liste");

            var listCount = list == null ? nullableList!.Count : list.Count;
            // This is the same window as the string array: element StartIndex + i maps to the i-th
            // available column; columns past the list length, which must already be set, are
            // read but discarded.
            for (int i = 0; i < names.Count; i++)
            {
                // The format is fixed to "yyyy-MM-dd" regardless of other settings; only YearMod
                // is passed through.
                var date = DatabaseYearMonthDayAsStringAttribute.Parse(
                    new object[] { reader.GetAsString(ref pos, "") },
                    "yyyy-MM-dd",
                    YearMod);

                if (StartIndex + i >= listCount)
                    continue;
                if (list != null)
                    list[StartIndex + i] = date ?? YearMonthDay.MinValue;
                else
                    nullableList![StartIndex + i] = date;
            }
        }

        private IEnumerable<DBParameterValue> SetCommandParametersImpl(
            object value,
            IDbCommand cmd,
            ref int pos,
            IGetAvailableColumns getAvailableColumns,
            string columnNamePrefix, string columnNamePostfix)
        {
            var list = value as IList<YearMonthDay>;
            var nullableList = value as IList<YearMonthDay?>;
            if (list == null && nullableList == null)
                throw new ArgumentException("Member ist keine YearMonthDay oder Nullable<YearMonthDay>-Liste");

            var listCount = list == null ? nullableList!.Count
                : list.Count;

            var names = FilterColumns(getAvailableColumns, ColumnNames, columnNamePrefix, columnNamePostfix);

            var result = new List<DBParameterValue>(listCount);
            for (int i = 0; i < names.Count; i++)
            {
                // WriteNullAs applies to null elements of a nullable list and to columns past the
                // end of the list, since a plain list element is never null.
                var par = DatabaseYearMonthDayAsStringAttribute.Format(
                    StartIndex + i >= listCount ? null : list != null ? list[StartIndex + i] : nullableList![StartIndex + i],
                    "yyyy-MM-dd",
                    YearMod,
                    WriteNullAs);

                // The parameters are set on the command only when one is given, but the values are
                // always added to the result.
                if (cmd != null)
                {
                    foreach (var val in par)
                        cmd.SetParameterValue(ref pos, val);
                }

                foreach (var val in par)
                    result.Add(val);
            }
            return result;
        }
    }
}
