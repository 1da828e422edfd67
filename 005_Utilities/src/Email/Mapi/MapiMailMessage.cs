using System;
using System.Runtime.InteropServices;

namespace Utilities.Email.Mapi
{
    /// <summary>
    /// A mail handed to the default mail program through Simple MAPI (mapi32.dll, Windows only).
    /// </summary>
    public class MapiMailMessage
    {
        /// <summary>
        /// Layouts of the Simple MAPI structures passed to mapi32.dll.
        /// </summary>
        internal static class MapiHelperInterop
        {
            /// <summary>
            /// MapiRecipDesc of MAPI.H: one recipient of a MapiMessage.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
            public struct MapiRecipDesc
            {
                public int Reserved;
                public int RecipientClass;
                public string Name;
                public string Address;
                public int EntryIdSize;
                public IntPtr EntryId;
            }
        }
    }
}
