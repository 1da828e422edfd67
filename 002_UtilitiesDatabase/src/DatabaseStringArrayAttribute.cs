using System;
using System.Collections.Immutable;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Utilities.Collections;

namespace Utilities.Database
{
    /// <summary>
    /// Attribut zum Markieren von Array-Eigenschaften, die per <see cref="DatabaseStringAttribute"/> 
    /// markiert wurden.
    /// </summary>
    [AttributeUsage(System.AttributeTargets.Property)]
    [AllowedPropertyTypes(typeof(IList<string>))]
    public sealed class DatabaseStringArrayAttribute
        : DatabaseColumnAttribute
    {
        /// <summary>
        /// Spaltennamen der Arrayelemente.
        /// </summary>
        public ImmutableArray<string> ColumnNames { get; }

        /// <summary>
        /// Länge.
        /// </summary>
        public int Length { get; }

        /// <summary>
        /// Startindex des Arrays, an dem Daten aus der DB übernommen werden.
        /// </summary>
        public int StartIndex { get; init; }

        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="columnNames">Spaltennamen der Elemente des Arrays.</param>
        /// <param name="length">Länge.</param>
        public DatabaseStringArrayAttribute(string[] columnNames, int length)
        {
            ColumnNames = columnNames.ToImmutableArray();
            Length = length;
            // The reader and parameter hooks replace the default single-column handling, because
            // this property spans several columns.
            ModifyValueFromReader = ModifyValueFromReaderImpl;
            SetCommandParameters = SetCommandParametersImpl;
        }

        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="startIndex">Erster Index des Arrays.</param>
        /// <param name="endIndex">Letzter Index des Arrays (inklusiv).</param>
        /// <param name="columnNamesTemplate">Template für die Spaltennamen zu den Wer-
        /// ten des Arrays.</param>
        /// <param name="length">Länge der Strings.</param>
        public DatabaseStringArrayAttribute(int startIndex, int endIndex, string columnNamesTemplate, int length)
            : this(CreateColumnNames(columnNamesTemplate, startIndex, endIndex), length)
        { }

        /// <summary>
        /// <para>
        /// Alle Spaltennamen inkl. Länge.
        /// </para>
        /// <para>
        /// Im Array enthaltene Properties müssen auch hier auftauchen, da nur so auch
        /// die Länge entnommen werden kann.
        /// </para>
        /// </summary>
        /// <param name="getAvailableColumns">
        /// Objekt im Zusammenhang mit dem Namen und Template-Modus der Spalten.
        /// </param>
        /// <param name="columnNamePrefix">Parametrisiertes Präfix.</param>
        /// <param name="columnNamePostfix">Parametrisiertes Postfix.</param>
        /// <returns>Abgefragt auf Existenz gefilterte Liste der Spaltennamen und Längen.</returns>
        public IImmutableList<ImmutablePair<string, int>> GetColumnNamesAndLenghts(IGetAvailableColumns getAvailableColumns, string columnNamePrefix, string columnNamePostfix)
            => FilterColumns(getAvailableColumns, ColumnNames, Length,
                columnNamePrefix, columnNamePostfix);

        /// <summary>
        /// Only the names are returned; the lengths are kept for callers that need them through
        /// GetColumnNamesAndLenghts.
        /// </summary>
        public override IImmutableList<string> GetColumnNames(IGetAvailableColumns getAvailableColumns, string columnNamePrefix, string columnNamePostfix)
            => GetColumnNamesAndLenghts(getAvailableColumns, columnNamePrefix, columnNamePostfix)
                .Select(i => i.First).ToImmutableList();

        private void ModifyValueFromReaderImpl(
            IDataRecord reader,
            ref int pos,
            ref object value,
            IGetAvailableColumns getAvailableColumns,
            string columnNamePrefix, string columnNamePostfix)
        {
            // Only columns that pass the availability filter are read, so the reader position
            // advances once per filtered name.
            var names = GetColumnNamesAndLenghts(getAvailableColumns, columnNamePrefix, columnNamePostfix);

            if (value is not IList<string> list)
                throw new InvalidOperationException($"member is not IList");

            // Element StartIndex + i gets the i-th filtered column. With StartIndex 2, three names
            // and a list of 4, only indices 2 and 3 are filled and the third column is read but discarded.
            // The list must already have its size; it is never grown.
            for (int i = 0; i < names.Count; i++)
            {
                // A database null becomes an empty string.
                var text = reader.GetAsString(ref pos, "");
                if (StartIndex + i < list.Count)
                    list[StartIndex + i] = text;
            }
        }

        private IEnumerable<DBParameterValue> SetCommandParametersImpl(
            object value,
            IDbCommand cmd,
            ref int pos,
            IGetAvailableColumns getAvailableColumns,
            string columnNamePrefix, string columnNamePostfix)
        {
            if (value is not IList<string> list)
                throw new InvalidOperationException($"member is not IList");

            var names = GetColumnNamesAndLenghts(getAvailableColumns, columnNamePrefix, columnNamePostfix);

            // A null command is allowed; the values are still collected and returned.
            if (cmd != null)
            {
                for (int i = 0; i < names.Count; i++)
                {
                    // A null or missing element is written as an empty string, which keeps the parameter
                    // count equal to the column count.
                    cmd.SetParameterValue(ref pos, StartIndex + i < list.Count ? list[StartIndex + i] ?? string.Empty : string.Empty);
                }
            }

            var result = new List<DBParameterValue>(list.Count);
            // This uses the same window as the loop above: StartIndex up to names.Count elements,
            // padded with empty strings past the end of the list.
            for (int i = 0; i < names.Count; i++)
            {
                result.Add(StartIndex + i < list.Count ? list[StartIndex + i] ?? string.Empty : string.Empty);
            }
            return result;
        }
    }
}
