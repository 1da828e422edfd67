/*
 * Stores an enum property as text in one column through a fixed table of integer-to-string pairs.
 * The constructor checks the two arrays and pairs them by position. Parse looks a read string up
 * in the table to get the enum value, and Format turns the enum's integer value back into its
 * string.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Globalization;
using System.Linq;

using Utilities.Optional;

namespace Utilities.Database
{
	[AttributeUsage( AttributeTargets.Property )]
	[AllowedPropertyTypes( typeof( Enum ) )]
	public sealed class DatabaseEnumAsStringAttribute : DatabaseParseFormatAttribute
	{
		public DatabaseEnumAsStringAttribute( string columnName, Type enumType, int[] enumValues, string[] stringValues )
		{
			if( string.IsNullOrWhiteSpace( columnName ) ) throw new ArgumentNullException( "columnName" );
			if( enumType == null ) throw new ArgumentNullException( "enumType" );
			if( enumValues == null || enumValues.Length == 0 ) throw new ArgumentNullException( "enumValues" );
			if( stringValues == null || stringValues.Length == 0 ) throw new ArgumentNullException( "stringValues" );

			if( enumValues.Length != stringValues.Length ) throw new ArgumentException( "enumValues does not match stringValues" );
			if( enumValues.Distinct().Count() != enumValues.Length ) throw new ArgumentException( "enumValues can only contain unique values" );
			// Counting only distinct non-blank strings catches both duplicates and blanks: {"A",
			// "A"} or {"A", " "} gives 1 against 2 enum values and throws.
			if( stringValues.Where( i => !string.IsNullOrWhiteSpace( i ) ).Distinct().Count() != enumValues.Length ) throw new ArgumentException( "stringValues can only contain unique values, also null or white space string are not allowed" );

			ColumnName = columnName;
			EnumType = enumType;
			this.DefaultValue = null;
			EnumValues = ImmutableArray<KeyValuePair<int, string>>.Empty;

			for( var i = 0; i < enumValues.Length && i < stringValues.Length; i++ )
			{
				EnumValues = EnumValues.Add( new KeyValuePair<int, string>( enumValues[i], stringValues[i] ) );
			}
		}

		public override IImmutableList<string> GetColumnNames( IGetAvailableColumns getAvailableColumns, string columnNamePrefix, string columnNamePostfix )
		{
			// ColumnName is a format string with the prefix as {0} and the postfix as {1}:
			// "{0}State{1}" with prefix "a_" and an empty postfix gives "a_State".
			return ImmutableArray.Create( string.Format( CultureInfo.InvariantCulture, ColumnName, columnNamePrefix, columnNamePostfix ) );
		}

		public int? DefaultValue { get; set; }

		public override object Parse( IList<object> colValues )
		{
			if( colValues != null && colValues.Count > 0 )
			{
				// Any non-string value, such as DBNull, becomes null here and so reads as
				// DefaultValue.
				var str = colValues[0] as string;
				if( string.IsNullOrWhiteSpace( str ) )
					return this.DefaultValue;

				// The string comparison is exact and case-sensitive; with no matching pair the
				// result falls back to DefaultValue.
				return this.EnumValues.FirstOrNone( i => i.Value == str ).Map<object>( i => Enum.ToObject( EnumType, i.Key ) ).ReduceAllowingNull( this.DefaultValue );
			}
			return this.DefaultValue;
		}

		public override IList<DBParameterValue> Format( object dataValue )
		{
			// An integer with no pair formats as an empty string: with only (1, "A") in the table,
			// value 2 gives "".
			var iValue = Convert.ToInt32( dataValue, CultureInfo.InvariantCulture );

			var result = this.EnumValues
				.FirstOrNone( i => i.Key == iValue )
				.MapAndReduce( i => i.Value, string.Empty );

			return new DBParameterValue[] { result };
		}

		public Type EnumType { get; }
		public string ColumnName { get; }

		public IImmutableList<KeyValuePair<int, string>> EnumValues { get; }
	}
}
