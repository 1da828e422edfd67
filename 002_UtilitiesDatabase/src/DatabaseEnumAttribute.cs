/*
 * Stores an enum property as its integer value in a single column whose name is ColumnName
 * formatted with the prefix and postfix.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Globalization;
using System.Linq;

namespace Utilities.Database
{
	[AttributeUsage( AttributeTargets.Property )]
	[AllowedPropertyTypes( typeof( Enum ) )]
	public sealed class DatabaseEnumAttribute : DatabaseParseFormatAttribute
	{
		public DatabaseEnumAttribute( string columnName, Type enumType )
		{
			if( string.IsNullOrWhiteSpace( columnName ) ) throw new ArgumentNullException( "columnName" );
			if( enumType == null ) throw new ArgumentNullException( "enumType" );

			ColumnName = columnName;
			EnumType = enumType;
		}

		public override IImmutableList<string> GetColumnNames( IGetAvailableColumns getAvailableColumns, string columnNamePrefix, string columnNamePostfix )
		{
			return ImmutableArray.Create( string.Format( CultureInfo.InvariantCulture, ColumnName, columnNamePrefix, columnNamePostfix ) );
		}

		public override object Parse( IList<object> colValues )
		{
			if( colValues == null || colValues.Count <= 0 || DBNull.Value.Equals( colValues[0] ) )
			{
				// A missing or DBNull value reads as the first member Enum.GetValues returns,
				// which is ordered by the members' binary values, or as null for an enum with no
				// members.
				return Enum.GetValues( EnumType ).OfType<object>().FirstOrDefault();
			}
			// Enum.ToObject accepts any integer, so a number with no named member still yields an
			// enum value.
			return Enum.ToObject( EnumType, Convert.ToInt32( colValues[0], CultureInfo.InvariantCulture ) );
		}

		public override IList<DBParameterValue> Format( object dataValue )
		{
			return new DBParameterValue[] { Convert.ToInt32( dataValue, CultureInfo.InvariantCulture ) };
		}

		public Type EnumType { get; }
		public string ColumnName { get; }
	}
}
