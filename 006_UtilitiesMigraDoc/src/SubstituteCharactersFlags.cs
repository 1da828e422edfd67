using System;

namespace Utilities.MigraDoc
{
    /// <summary>
    /// Character substitutions that SubstituteCharacters applies to a text before it is added and
    /// measured.
    /// </summary>
    [Flags]
    public enum SubstituteCharactersFlags
    {
        None = 0,
        HyphenMinusToMinus = 0x1,
        HyphenMinusToNBHyphen = 0x2,
        SpaceToNonNBSpace = 0x4,
        HyphenMinusToEmpty = 0x8,
        TrimStart = 0x10000000,
        TrimEnd = 0x20000000,

        /// <summary>
        /// Text of an autosized column is trimmed and kept from breaking at spaces, so it stays on
        /// the one line it was measured on. With HyphenMinusToMinus it gives the program's
        /// 0x30000005.
        /// </summary>
        MaskAutosizedText = SpaceToNonNBSpace | TrimStart | TrimEnd,
    }
}
