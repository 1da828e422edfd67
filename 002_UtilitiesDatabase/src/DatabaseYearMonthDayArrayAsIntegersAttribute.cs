using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Data;

namespace Utilities.Database
{
    /// <summary>
    /// Attribut für ein Datum als drei Nummerische Spalten
    /// Die Spalte kann IList<YMD> sein
    /// Wird eine Liste mit YMD? verwendet, werden ungültige Datum in den Arrayelementen beim letzten Lesen auf null gesetzt
    /// Ist ein Datum null, wird es als 0.0.0 (Jahr.Monat.Tag) geschrieben/gelesen
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    [AllowedPropertyTypes(typeof(IList<YearMonthDay>))]
    public sealed class DatabaseYearMonthDayArrayAsIntegersAttribute : DatabaseColumnAttribute
    {
        /// <summary>
        /// columnNames must contain at least 3 names for every value in the array
        /// </summary>
        public ImmutableArray<string> ColumnNames { get; }
        public int YearMod { get; set; }
        /// <summary>
        /// Ungültige Datums werden als null erhalten
        /// </summary>
        public bool AllowNull { get; init; } = false;
        /// <summary>
        /// How many columns to skip in the array
        /// </summary>
        public int StartIndex { get; init; } = 0;

        /// <summary>
        /// The column array is copied into an immutable array, so later changes to the caller's
        /// array do not affect the mapping.
        /// </summary>
        public DatabaseYearMonthDayArrayAsIntegersAttribute(string[] columnNames)
            : base()
        {
            this.ColumnNames = columnNames.ToImmutableArray();
            this.ModifyValueFromReader = ModifyValueFromReaderImpl;
            this.SetCommandParameters = SetCommandParametersImpl;
        }

        public override IImmutableList<string> GetColumnNames(IGetAvailableColumns getAvailableColumns, string columnNamePrefix, string columnNamePostfix)
        {
            return FilterColumns(getAvailableColumns, this.ColumnNames, columnNamePrefix, columnNamePostfix);
        }


        /// <summary>
        /// Reads three integers per element in year, month, day order and advances pos by three for
        /// each element read.
        /// </summary>
        private void ModifyValueFromReaderImpl(IDataRecord reader, ref int pos, ref object value, IGetAvailableColumns getAvailableColumns, string columnNamePrefix, string columnNamePostfix)
        {
            IImmutableList<string> columnNames = FilterColumns(getAvailableColumns, this.ColumnNames, columnNamePrefix, columnNamePostfix);
            IList<YearMonthDay> valueList = value as IList<YearMonthDay>;
            IList<YearMonthDay?> nullableValueList = value as IList<YearMonthDay?>;
            if (valueList == null && nullableValueList == null)
            {
                throw new ArgumentException("Member ist keine YearMonthDay oder Nullable<YearMonthDay>-Liste");
            }

            int count = valueList != null ? valueList.Count : nullableValueList.Count;
            // Every complete triple of available columns is read; triples past the end of the list
            // are discarded. A trailing partial triple is never read.
            for (int i = 0; 3 * i + 2 < columnNames.Count; i++)
            {
                // A date that does not parse comes back as null.
                YearMonthDay? v = DatabaseYearMonthDayAsIntegersAttribute.Parse(new object[] {
                        DataReaderUtils.GetAsInteger(reader, ref pos),
                        DataReaderUtils.GetAsInteger(reader, ref pos),
                        DataReaderUtils.GetAsInteger(reader, ref pos)
                    }, this.YearMod);
                if (this.StartIndex + i >= count)
                {
                    continue;
                }
                if (valueList != null)
                {
                    // A non-nullable list cannot hold null, so an unparsable date becomes MinValue
                    // there.
                    valueList[this.StartIndex + i] = v ?? YearMonthDay.MinValue;
                }
                else if (nullableValueList != null)
                {
                    nullableValueList[this.StartIndex + i] = v;
                }
            }
        }

        /// <summary>
        /// Returns the written values even when cmd is null, so callers can collect parameter
        /// values without a command.
        /// </summary>
        private IEnumerable<DBParameterValue> SetCommandParametersImpl(object value, IDbCommand cmd, ref int pos, IGetAvailableColumns getAvailableColumns, string columnNamePrefix, string columnNamePostfix)
        {
            IList<YearMonthDay> valueList = value as IList<YearMonthDay>;
            IList<YearMonthDay?> nullableValueList = value as IList<YearMonthDay?>;
            if (valueList == null && nullableValueList == null)
            {
                throw new ArgumentException("Member ist keine YearMonthDay oder Nullable<YearMonthDay>-Liste");
            }

            int count = valueList != null ? valueList.Count : nullableValueList.Count;
            IImmutableList<string> columnNames = FilterColumns(getAvailableColumns, this.ColumnNames, columnNamePrefix, columnNamePostfix);
            List<DBParameterValue> paramValues = new List<DBParameterValue>(count);
            // Same bounds as the reader loop, so write and read cover the same elements and
            // columns; triples past the end of the list are written as null.
            for (int i = 0; 3 * i + 2 < columnNames.Count; i++)
            {
                // Format produces the integers for one date. pos advances once per integer that is
                // actually set.
                IList<int> param = DatabaseYearMonthDayAsIntegersAttribute.Format(this.StartIndex + i >= count ? null : valueList != null ? valueList[this.StartIndex + i] : nullableValueList[this.StartIndex + i], this.YearMod);
                if (cmd != null)
                {
                    foreach (var p in param)
                    {
                        DataParameterUtils.SetParameterValue(cmd, ref pos, p);
                    }
                }
                foreach (var p in param)
                {
                    paramValues.Add(p);
                }
            }
            return paramValues;
        }
    }
}
