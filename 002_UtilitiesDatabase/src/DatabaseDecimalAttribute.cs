/*
 * Describes one decimal column: Parse gives the property value from the first read value, Format
 * wraps the property value as the single column value, and ColumnTypeName gives the SQL type text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Utilities.Database
{
	[AttributeUsage( AttributeTargets.Property )]
	[AllowedPropertyTypes( typeof( decimal ) )]
	public sealed class DatabaseDecimalAttribute : DatabaseColumnSimpleAttribute
	{
		public DatabaseDecimalAttribute( string columnName, int precision, int scale )
			: base( columnName )
		{
			Precision = precision;
			Scale = scale;
		}

		public object Parse( IList<object> colValues )
		{
			// A missing, empty or DBNull input reads as 0; any other first value is returned as it
			// is, without conversion.
			if( colValues == null || colValues.Count <= 0 || colValues[0] is DBNull )
			{
				return decimal.Zero;
			}
			return colValues[0];
		}

		public IList<object> Format( object dataValue )
		{
			return new[] { dataValue };
		}

		public int Precision { get; }
		public int Scale { get; }

		public string ColumnTypeName
		{
			get
			{
				// With Precision 10 and Scale 2 this gives DECIMAL(10,2), or UNSIGNED
				// DECIMAL(10,2) when Signed is false.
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

		public bool Signed { get; init; } = true;
	}
}
