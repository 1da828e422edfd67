/*
 * Stores an int property as text in one column, parsing the read text back into a number and
 * falling back to DefaultValue when it cannot.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Globalization;

namespace Utilities.Database
{
	[AttributeUsage( AttributeTargets.Property )]
	public sealed class DatabaseIntegerAsStringAttribute : DatabaseParseFormatAttribute
	{
		public DatabaseIntegerAsStringAttribute( string columnName, int lenght, int defaultValue )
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
			// colValues must hold at least one element; there is no check before indexing.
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
			// NumberStyles.Integer allows surrounding white space and a leading sign, so " -12 "
			// gives -12, while "12.5" or an overflowing "3000000000" gives DefaultValue.
			if( !int.TryParse( str, NumberStyles.Integer, CultureInfo.InvariantCulture, out var num ) )
			{
				return DefaultValue;
			}
			return num;
		}

		public override IList<DBParameterValue> Format( object dataValue )
		{
			// null formats as "0"; any other value must be a boxed int, because unboxing a boxed
			// long or a string throws InvalidCastException.
			var i = dataValue == null ? 0 : (int)dataValue;
			return new[] { (DBParameterValue)i.ToString( CultureInfo.InvariantCulture ) };
		}

		public string ColumnName { get; }

		public int Lenght { get; }

		public int DefaultValue { get; }

		/// <summary>
		/// Cache filled by GetColumnNames, valid only for m_cachedPrefix and m_cachedPostfix.
		/// </summary>
		private IImmutableList<string> m_columnNames;
		private string m_cachedPrefix;
		private string m_cachedPostfix;
	}
}
