/*
 * Holds Recipient objects in order and turns them into one block of unmanaged memory for MAPI
 * calls. The block holds one MapiRecipDesc per recipient, built from each Recipient's interop
 * representation. Every Add overload builds a Recipient and appends it. The
 * InteropRecipientCollection value owns the block from construction until Dispose, which must run
 * once the native call is done.
 */
using System;
using System.Collections;

namespace Utilities.Email.Mapi
{
    public class RecipientCollection : CollectionBase
    {
        public Recipient this[int index] => (Recipient)List[index];

        public void Add(Recipient value)
        {
            List.Add(value);
        }

        public void Add(string address)
        {
            Add(new Recipient(address));
        }

        public void Add(string address, string displayName)
        {
            Add(new Recipient(address, displayName));
        }

        public void Add(string address, MapiRecipientType recipientType)
        {
            Add(new Recipient(address, recipientType));
        }

        public void Add(string address, string displayName, MapiRecipientType recipientType)
        {
            Add(new Recipient(address, displayName, recipientType));
        }

        internal InteropRecipientCollection GetInteropRepresentation()
        {
            return new InteropRecipientCollection(this);
        }

        /// <summary>
        /// Because this is a struct, copies share one handle. Only one copy may be disposed, since
        /// Dispose resets only its own fields.
        /// </summary>
        internal struct InteropRecipientCollection : IDisposable
        {
            private int _count;
            private IntPtr _handle;

            public InteropRecipientCollection(RecipientCollection outer)
            {
                _count = outer.Count;
                // With no recipients, no memory is allocated, Handle is zero and Dispose does
                // nothing.
                if (_count == 0)
                {
                    _handle = IntPtr.Zero;
                    return;
                }
                var schemaSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(MapiMailMessage.MapiHelperInterop.MapiRecipDesc));
                // One contiguous block is filled in list order; e.g. three recipients take 3 *
                // schemaSize bytes.
                _handle = System.Runtime.InteropServices.Marshal.AllocHGlobal(_count * schemaSize);
                IntPtr currentPtr = _handle;
                foreach (var item in outer)
                {
                    // fDeleteOld is false because the new memory holds no earlier structures.
                    System.Runtime.InteropServices.Marshal.StructureToPtr(((Recipient)item).GetInteropRepresentation(), currentPtr, false);
                    currentPtr += schemaSize;
                }
            }

            public IntPtr Handle => _handle;

            public void Dispose()
            {
                if (_handle != IntPtr.Zero)
                {
                    var type = typeof(MapiMailMessage.MapiHelperInterop.MapiRecipDesc);
                    var schemaSize = System.Runtime.InteropServices.Marshal.SizeOf(type);
                    var currentPtr = _handle;
                    for (int n = 0; n < _count; n++)
                    {
                        // Frees the memory held by each entry's marshalled fields before the block
                        // itself is freed.
                        System.Runtime.InteropServices.Marshal.DestroyStructure(currentPtr, type);
                        currentPtr += schemaSize;
                    }
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(_handle);
                    // Resetting the fields makes a second Dispose a no-op.
                    _handle = IntPtr.Zero;
                    _count = 0;
                }
            }
        }
    }
}
