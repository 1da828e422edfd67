/*
 * Describes an integer column by its byte width and signedness. It maps that pair to a SQL type
 * name and a CLR type through one shared lookup table. Pairs missing from the table fall back to
 * "INTEGER" and int. The two-argument constructor makes the column signed.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using System.Runtime.InteropServices;
using Utilities.Booking;
using Utilities.Strings;

namespace Utilities.Database
{
  /// <summary>
  /// Attribute to store Integers in database columns
  /// </summary>
  [AttributeUsage(AttributeTargets.Property), AllowedPropertyTypes(typeof(int), typeof(long))]
  public sealed class DatabaseIntegerAttribute(string columnName, int bytes, bool signed) : DatabaseColumnSimpleAttribute(columnName)
  {
    public DatabaseIntegerAttribute(string columnName, int bytes) : this(columnName, bytes, true) { }

    /// <summary>
    /// The table is built once, on the first read of IntegerTypes. The 3-byte entries map to 32-bit
    /// CLR types because .NET has no 24-bit integer.
    /// </summary>
    private static readonly Lazy<ImmutableArray<IntegerType>> mIntegerTypes = new(() => ImmutableCollectionsMarshal.AsImmutableArray([
                              new IntegerType(1, false, "TINYINT UNSIGNED", typeof(byte)),
                              new IntegerType(1, true, "TINYINT", typeof(sbyte)),
                              new IntegerType(2, false, "SHORTINT UNSIGNED", typeof(ushort)),
                              new IntegerType(2, true, "SHORTINT", typeof(short)),
                              new IntegerType(3, false, "MEDIUMINT UNSIGNED", typeof(uint)),
                              new IntegerType(3, true, "MEDIUMINT", typeof(int)),
                              new IntegerType(4, false, "INTEGER UNSIGNED", typeof(uint)),
                              new IntegerType(4, true, "INTEGER", typeof(int)),
                              new IntegerType(8, false, "BIGINT UNSIGNED", typeof(ulong)),
                              new IntegerType(8, true, "BIGINT", typeof(long))
                              ]));

    private record IntegerType(int Bytes, bool Signed, string Name, Type Type);

    private static ImmutableArray<IntegerType> IntegerTypes
    {
      get
      {
        return mIntegerTypes.Value;
      }
    }

    public int Bytes { get; } = bytes;

    public bool Signed { get; } = signed;

    public string ColumnTypeName
    {
      get
      {
        // Takes the first entry matching both width and sign. For example, Bytes 2 and Signed
        // false give "SHORTINT UNSIGNED". A width not in the table, such as 5, gives "INTEGER".
        var t = IntegerTypes.FirstOrDefault(t => t.Bytes == this.Bytes && t.Signed == this.Signed);
        if (t is null) return "INTEGER";
        return t.Name;
      }
    }

    public Type ColumnType
    {
      get
      {
        // Uses the same lookup as ColumnTypeName. For example, Bytes 8 signed gives long, and
        // Bytes 3 unsigned gives uint.
        var t = IntegerTypes.FirstOrDefault(t => t.Bytes == this.Bytes && t.Signed == this.Signed);
        if (t is null) return typeof(int);
        return t.Type;
      }
    }
  }
}
