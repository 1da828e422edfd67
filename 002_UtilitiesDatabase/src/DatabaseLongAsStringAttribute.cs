/*
 * Stores a long property as text in one column; read text that cannot be turned into a long yields
 * DefaultValue instead.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Globalization;

namespace Utilities.Database
{
	[AttributeUsage( AttributeTargets.Property )]
	public sealed class DatabaseLongAsStringAttribute : DatabaseParseFormatAttribute
	{
		public DatabaseLongAsStringAttribute( string columnName, int lenght, long defaultValue )
		{
			ColumnName = columnName;
			Lenght = lenght;
			DefaultValue = defaultValue;
		}

		public override IImmutableList<string> GetColumnNames( IGetAvailableColumns getAvailableColumns, string columnNamePrefix, string columnNamePostfix )
		{
			// The column name is cached and formatted again when another prefix or postfix is
			// passed.
			if( this.m_columnNames == null || this.m_cachedPrefix != columnNamePrefix || this.m_cachedPostfix != columnNamePostfix )
			{
				this.m_cachedPrefix = columnNamePrefix;
				this.m_cachedPostfix = columnNamePostfix;
				this.m_columnNames = ImmutableArray.Create( string.Format( CultureInfo.InvariantCulture, ColumnName, columnNamePrefix, columnNamePostfix ) );
			}
			return this.m_columnNames;
		}

		public override object Parse( IList<object> colValues )
		{
			// Indexes colValues without checking, so the list must be non-null and non-empty.
			var data = colValues[0];
			if( data == null )
			{
				return DefaultValue;
			}
			if( DBNull.Value.Equals( data ) )
			{
				return DefaultValue;
			}

			var str = data as string;
			if( str == null )
			{
				return DefaultValue;
			}
			// Surrounding white space and a leading sign are accepted, so "+42" gives 42; "4.2" or
			// "9223372036854775808", one past long.MaxValue, gives DefaultValue.
			if( !long.TryParse( str, NumberStyles.Integer, CultureInfo.InvariantCulture, out var num ) )
			{
				return DefaultValue;
			}
			return num;
		}

		public override IList<DBParameterValue> Format( object dataValue )
		{
			// Only null or a boxed long is accepted, and a boxed int fails the unboxing cast with
			// InvalidCastException; null is written as "0".
			var l = dataValue == null ? 0 : (long)dataValue;
			return new[] { (DBParameterValue)l.ToString( CultureInfo.InvariantCulture ) };
		}

		public string ColumnName { get; }

		public int Lenght { get; }

		public long DefaultValue { get; }

		/// <summary>
		/// Holds the formatted name for the prefix and postfix last passed to GetColumnNames.
		/// </summary>
		private IImmutableList<string> m_columnNames;
		private string m_cachedPrefix;
		private string m_cachedPostfix;
	}
}
