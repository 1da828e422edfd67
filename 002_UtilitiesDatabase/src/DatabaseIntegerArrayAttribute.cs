/*
 * Maps a list-of-int property onto a fixed series of database columns, one per element from
 * StartIndex, and records the integer size in Bytes and the signedness in Signed. The constructors
 * settle the names, either from an array or from a template and index range via CreateColumnNames.
 * All of them route to the four-argument constructor, which installs the read and write delegates.
 * Reading, writing and GetColumnNames filter the same names against the available columns with the
 * same prefix and postfix. Values, parameters and reported names therefore stay aligned through
 * the shared pos counter.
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
	[AllowedPropertyTypes( typeof( IList<int> ) )]
	public sealed class DatabaseIntegerArrayAttribute : DatabaseColumnAttribute
	{
		/// <summary>
		/// Without a signed argument the columns count as signed.
		/// </summary>
		public DatabaseIntegerArrayAttribute( string[] columnNames, int bytes )
			: this( columnNames, bytes, true )
		{
		}

		public DatabaseIntegerArrayAttribute( int startIndex, int endIndex, string columnNamesTemplate, int bytes, bool signed )
			: this( DatabaseColumnAttribute.CreateColumnNames( columnNamesTemplate, startIndex, endIndex ), bytes, signed )
		{
		}

		/// <summary>
		/// Chains through the array constructor above, so these columns are signed too; as in the
		/// other template form, the indices only build the names and do not set StartIndex.
		/// </summary>
		public DatabaseIntegerArrayAttribute( int startIndex, int endIndex, string columnNamesTemplate, int bytes )
			: this( DatabaseColumnAttribute.CreateColumnNames( columnNamesTemplate, startIndex, endIndex ), bytes )
		{
		}

		public DatabaseIntegerArrayAttribute( string[] columnNames, int bytes, bool signed )
		{
			ColumnNames = columnNames.ToImmutableArray();
			Bytes = bytes;
			Signed = signed;

			ModifyValueFromReader = ModifyValueFromReaderImpl;
			SetCommandParameters = SetCommandParametersImpl;
		}

		public override IImmutableList<string> GetColumnNames( IGetAvailableColumns getAvailableColumns, string columnNamePrefix, string columnNamePostfix )
		{
			return FilterColumns( getAvailableColumns, (IReadOnlyList<string>)ColumnNames, columnNamePrefix, columnNamePostfix );
		}

		private void ModifyValueFromReaderImpl( IDataRecord reader, ref int pos, ref object value, IGetAvailableColumns getAvailableColumns, string columnNamePrefix, string columnNamePostfix )
		{
			var columnsToUse = DatabaseColumnAttribute.FilterColumns( getAvailableColumns, (IReadOnlyList<string>)ColumnNames, columnNamePrefix, columnNamePostfix );

			// Elements are assigned in place, so the list must already hold as many elements as
			// should be filled.
			var target = value as IList<int>;
			if( target == null )
				throw new ArgumentException( "Member ist keine Integer-Liste" );

			// Every filtered column is read, but only elements within the list are set: with 4 columns,
			// StartIndex 1 and 3 elements, elements 1 and 2 are set.
			for( var i = 0; i < columnsToUse.Count; i++ )
			{
				var element = DataReaderUtils.GetAsInteger( reader, ref pos );
				if( StartIndex + i < target.Count )
					target[StartIndex + i] = element;
			}
		}

		private IEnumerable<DBParameterValue> SetCommandParametersImpl( object value, IDbCommand cmd, ref int pos, IGetAvailableColumns getAvailableColumns, string columnNamePrefix, string columnNamePostfix )
		{
			var valueList = value as IList<int>;
			if( valueList == null )
				throw new ArgumentException( "Member ist keine Integer-Liste" );

			var columnsToUse = DatabaseColumnAttribute.FilterColumns( getAvailableColumns, (IReadOnlyList<string>)ColumnNames, columnNamePrefix, columnNamePostfix );

			var result = new List<DBParameterValue>( valueList.Count );
			// A null command writes nothing and leaves pos unchanged, but the values are still
			// returned.
			if( cmd != null )
			{
				for( var i = 0; i < columnsToUse.Count; i++ )
				{
					DataParameterUtils.SetParameterValue( cmd, ref pos, StartIndex + i < valueList.Count ? valueList[StartIndex + i] : 0 );
				}
			}

			// Returns the same values the loop wrote: one per available column from StartIndex,
			// 0 past the end of the list.
			for( var i = 0; i < columnsToUse.Count; i++ )
			{
				result.Add( StartIndex + i < valueList.Count ? valueList[StartIndex + i] : 0 );
			}
			return result;
		}

		public ImmutableArray<string> ColumnNames { get; }
		public int Bytes { get; }
		public bool Signed { get; }
		public int StartIndex { get; init; }
	}
}
