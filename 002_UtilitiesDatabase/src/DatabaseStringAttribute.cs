using System;
using System.Globalization;

namespace Utilities.Database
{
    /// <summary>
    /// Attribut zum Markieren von String-Eigenschaften.
    /// </summary>
    [AttributeUsage(System.AttributeTargets.Property)]
    [AllowedPropertyTypes(typeof(string))]
    public sealed class DatabaseStringAttribute
        : DatabaseColumnSimpleAttribute
        , IHasLength
    {
        /// <summary>
        /// Buffer-Länge.
        /// </summary>
        public long Length { get; }

        /// <summary>
        /// Bestimmt, ob es ein CHAR oder ein VARCHAR sein soll.
        /// Falls nullable wird Längenbeschränkung ignoriert.
        /// </summary>
        public bool? IsVariable { get; init; }

        /// <summary>
        /// Bestimmt, ob es "BINARY" o.ä. oder "CHAR" ist.
        /// </summary>
        public bool IsBinary { get; init; }

        /// <summary>
        /// Bestimmt, ob der Inhalt ein Text ist und nach Unicode konvertiert
        /// werden muss.
        /// </summary>
        public bool IsText { get; init; }

        /// <inheritdoc />
        public string ColumnTypeName
        {
            get
            {
                CultureInfo c = CultureInfo.InvariantCulture;

                if (IsText)
                {
                    // The text and blob thresholds are 255, 65535, 2^24 - 1 and 2^32 - 1. Above
                    // that no type name is produced and an empty string is returned.
                    if (Length <= 255)
                        return string.Format(c, "TINY{0}({1})", IsBinary ? "BLOB" : "TEXT", Length);
                    else if (Length <= 65535)
                        return string.Format(c, "{0}({1})", IsBinary ? "BLOB" : "TEXT", Length);
                    else if (Length < 16777216)
                        return string.Format(c, "MEDIUM{0}({1})", IsBinary ? "BLOB" : "TEXT", Length);
                    else if (Length < 4294967296)
                        return string.Format(c, "LONG{0}({1})", IsBinary ? "BLOB" : "TEXT", Length);
                    else
                        return string.Empty;
                }
                else
                {
                    // A variable column (the default when IsVariable is null) allows up to 65535.
                    // A fixed CHAR or BINARY column allows only 255. Outside these limits the
                    // result is an empty string.
                    if ((Length <= 65535) && ((IsVariable ?? true) || (Length <= 255)))
                        return string.Format(c, "{0}{1}({2})", (IsVariable ?? true) ? "VAR" : "", IsBinary ? "BINARY" : "CHAR", Length);
                    else
                        return string.Empty;
                }
            }
        }

        /// <inheritdoc />
        public Type ColumnType => typeof(string);

        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="columnName">Spaltenname.</param>
        /// <param name="length">Buffer-Länge.</param>
        public DatabaseStringAttribute(string columnName, long length)
            : base(columnName)
        {
            Length = length;
            IsVariable = null;
            // The constructor defaults to a text column, so IsVariable only takes effect when
            // IsText is set to false.
            this.IsText = true;
            this.IsBinary = false;
        }
    }
}
