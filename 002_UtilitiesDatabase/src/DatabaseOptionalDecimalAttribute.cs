/*
 * Maps an Option<decimal> property onto one decimal column that may be absent from the database
 * when AllowMissingColumn is set. GetColumnNames resolves the name against the available columns
 * and keeps both the formatted and the filtered lists in fields. Parse and Format read those
 * fields, so their missing-column handling only applies after GetColumnNames has run; before that
 * the fields are null and the check is skipped. Missing values read as None and are written as
 * DBNull.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Globalization;

using Utilities.Optional;
using Utilities.Strings;

namespace Utilities.Database
{
	[AttributeUsage( AttributeTargets.Property )]
	[AllowedPropertyTypes( typeof( Option<decimal> ) )]
	public sealed class DatabaseOptionalDecimalAttribute : DatabaseParseFormatAttribute
	{
		public DatabaseOptionalDecimalAttribute( string columnName, int precision, int scale )
		{
			ColumnName = columnName;
			Precision = precision;
			Scale = scale;
		}

		public override object Parse( IList<object> colValues )
		{
			// An empty filtered list means the column was not found, which is tolerated as None
			// only when AllowMissingColumn is set.
			if( this.availableColumnNames != null && this.availableColumnNames.Count == 0 )
			{
				if( this.AllowMissingColumn )
					return None.Value;
				else
					throw new MyOdbcException( this.ColumnName + " does not exist in database as " + ( this.formattedColumnNames?.JoinAsString( ", " ) ?? string.Empty ) );
			}

			if( colValues == null )
			{
				return None.Value;
			}
			if( colValues.Count == 0 )
			{
				return None.Value;
			}
			if( colValues[0] == null || DBNull.Value.Equals( colValues[0] ) )
			{
				return None.Value;
			}

			// Convert.ToDecimal accepts any IConvertible value, such as a double or an
			// invariant-culture string.
			return Option.Create( Convert.ToDecimal( colValues[0], CultureInfo.InvariantCulture ) );
		}

		public override IList<DBParameterValue> Format( object dataValue )
		{
			if( this.availableColumnNames != null && this.availableColumnNames.Count == 0 )
			{
				if( this.AllowMissingColumn )
					return new DBParameterValue[] { DBNull.Value };
				else
					throw new MyOdbcException( this.ColumnName + " does not exist in database as " + ( this.formattedColumnNames?.JoinAsString( ", " ) ?? string.Empty ) );
			}

			// A plain decimal is written directly; an Option writes its value, or DBNull when
			// empty, and any other input, null included, writes DBNull.
			if( dataValue is decimal )
			{
				var d = (decimal)dataValue;
				return new[] { (DBParameterValue)d };
			}

			var option = dataValue as Option<decimal>;
			if( option != null )
				return new DBParameterValue[] { option.MapAndReduce( i => (DBParameterValue)i, (DBParameterValue)DBNull.Value ) };

			return new DBParameterValue[] { DBNull.Value };
		}

		public int Precision { get; }
		public int Scale { get; }
		public bool Signed { get; init; } = true;
		public bool AllowMissingColumn { get; init; } = false;

		private IImmutableList<string> formattedColumnNames;
		private IImmutableList<string> availableColumnNames;

		public string ColumnTypeName
		{
			get
			{
				return string.Format( CultureInfo.InvariantCulture, ( this.Signed ? "" : "UNSIGNED " ) + "DECIMAL({0},{1})", Precision, Scale );
			}
		}

		public Type ColumnType
		{
			get
			{
				return typeof( decimal );
			}
		}

		public override IImmutableList<string> GetColumnNames( IGetAvailableColumns getAvailableColumns, string columnNamePrefix, string columnNamePostfix )
		{
			// The column name is passed as the second argument and the prefix as the third.
			DatabaseColumnAttribute.GetColumnNames( getAvailableColumns, this.ColumnName, columnNamePrefix, columnNamePostfix, ref this.formattedColumnNames );

			// The filtered list is kept for Parse and Format, and computed again on every call, so
			// another prefix or postfix takes effect.
			this.availableColumnNames = DatabaseColumnAttribute.FilterColumns( getAvailableColumns, this.formattedColumnNames, columnNamePrefix, columnNamePostfix );

			// With AllowMissingColumn the empty list is returned instead, so no column is read or
			// written, and Parse and Format answer None and DBNull.
			if( !this.AllowMissingColumn && this.availableColumnNames.Count == 0 )
				throw new MyOdbcException( this.ColumnName + " does not exist in database as " + this.formattedColumnNames.JoinAsString( ", " ) );

			return this.availableColumnNames;
		}

		public string ColumnName { get; }
	}
}
