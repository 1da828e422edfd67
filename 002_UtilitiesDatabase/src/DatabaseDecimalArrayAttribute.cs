/*
 * Maps a list-of-decimal property onto a fixed series of database columns, one column per list
 * element counted from StartIndex. The constructors fix the column names, either as given or built
 * by CreateColumnNames from a template and an index range. They also point the base type's
 * ModifyValueFromReader and SetCommandParameters at the two private methods here. Both methods and
 * GetColumnNames filter the same names against the available columns with the same prefix and
 * postfix. The columns read, the parameters written and the names reported therefore line up one
 * to one, all through the shared pos counter.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Data;
using System.Linq;

using Utilities.Strings;

namespace Utilities.Database
{
	[AttributeUsage( AttributeTargets.Property )]
	[AllowedPropertyTypes( typeof( IList<decimal> ) )]
	public sealed class DatabaseDecimalArrayAttribute : DatabaseColumnAttribute
	{
		public DatabaseDecimalArrayAttribute( string[] columnNames, int precission, int scale )
		{
			ColumnNames = columnNames.ToImmutableArray();
			Precision = precission;
			Scale = scale;
			Signed = true;

			ModifyValueFromReader = ModifyValueFromReaderImpl;
			SetCommandParameters = SetCommandParametersImpl;
		}

		/// <summary>
		/// startIndex and endIndex only shape the generated names; the list offset is the separate
		/// StartIndex property, which stays 0 unless set.
		/// </summary>
		public DatabaseDecimalArrayAttribute( int startIndex, int endIndex, string columnNamesTemplate, int precission, int scale )
			: this( DatabaseColumnAttribute.CreateColumnNames( columnNamesTemplate, startIndex, endIndex ), precission, scale )
		{
		}

		public override IImmutableList<string> GetColumnNames( IGetAvailableColumns getAvailableColumns, string columnNamePrefix, string columnNamePostfix )
		{
			return FilterColumns( getAvailableColumns, (IReadOnlyList<string>)ColumnNames, columnNamePrefix, columnNamePostfix );
		}

		private void ModifyValueFromReaderImpl( IDataRecord reader, ref int pos, ref object value, IGetAvailableColumns getAvailableColumns, string columnNamePrefix, string columnNamePostfix )
		{
			var columnsToUse = DatabaseColumnAttribute.FilterColumns( getAvailableColumns, (IReadOnlyList<string>)ColumnNames, columnNamePrefix, columnNamePostfix );

			// The list must already exist and be long enough: elements are assigned in place and
			// the list is never grown.
			var target = value as IList<decimal>;
			if( target == null )
				throw new ArgumentException( "Member ist keine Decimal-Liste" );

			// Every available column is read; only columns with a matching list element are stored.
			// With 5 columns, StartIndex 2 and 4 elements, only elements 2 and 3 are filled.
			for( var i = 0; i < columnsToUse.Count; i++ )
			{
				var columnValue = DataReaderUtils.GetAsDecimal( reader, ref pos );
				if( StartIndex + i < target.Count )
					target[StartIndex + i] = columnValue;
			}
		}

		private IEnumerable<DBParameterValue> SetCommandParametersImpl( object value, IDbCommand cmd, ref int pos, IGetAvailableColumns getAvailableColumns, string columnNamePrefix, string columnNamePostfix )
		{
			var valueList = value as IList<decimal>;
			if( valueList == null )
				throw new ArgumentException( "Member ist keine Decimal-Liste" );

			var columnsToUse = DatabaseColumnAttribute.FilterColumns( getAvailableColumns, (IReadOnlyList<string>)ColumnNames, columnNamePrefix, columnNamePostfix );

			var result = new List<DBParameterValue>( valueList.Count );
			// With no command, nothing is written and pos is left alone, yet the same values are
			// still returned.
			if( cmd != null )
			{
				for( var i = 0; i < columnsToUse.Count; i++ )
				{
					DataParameterUtils.SetParameterValue( cmd, ref pos, StartIndex + i < valueList.Count ? valueList[StartIndex + i] : 0m );
				}
			}

			// Same elements as the loop above: with StartIndex 1, 3 columns and 6 elements,
			// elements 1 to 3; columns past the end of the list get 0.
			for( var i = 0; i < columnsToUse.Count; i++ )
			{
				result.Add( StartIndex + i < valueList.Count ? valueList[StartIndex + i] : 0m );
			}
			return result;
		}

		public ImmutableArray<string> ColumnNames { get; }

		public int Precision { get; }
		public int Scale { get; }
		public bool Signed { get; init; }
		/// <summary>
		/// Offset of the list element that goes to the first available column.
		/// </summary>
		public int StartIndex { get; init; }
	}
}
