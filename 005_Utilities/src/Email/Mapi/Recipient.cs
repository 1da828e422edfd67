namespace Utilities.Email.Mapi
{
    /// <summary>
    /// Simple MAPI recipient classes (MAPI_ORIG, MAPI_TO, MAPI_CC, MAPI_BCC).
    /// </summary>
    public enum MapiRecipientType
    {
        Originator = 0,
        To = 1,
        CC = 2,
        BCC = 3,
    }

    /// <summary>
    /// One recipient of a Simple MAPI message; without a display name the address is shown.
    /// </summary>
    public class Recipient
    {
        public string Address { get; }
        public string DisplayName { get; }
        public MapiRecipientType RecipientType { get; }

        public Recipient(string address) : this(address, null, MapiRecipientType.To)
        { }

        public Recipient(string address, string displayName) : this(address, displayName, MapiRecipientType.To)
        { }

        public Recipient(string address, MapiRecipientType recipientType) : this(address, null, recipientType)
        { }

        public Recipient(string address, string displayName, MapiRecipientType recipientType)
        {
            Address = address;
            DisplayName = displayName;
            RecipientType = recipientType;
        }

        internal MapiMailMessage.MapiHelperInterop.MapiRecipDesc GetInteropRepresentation()
        {
            var interop = new MapiMailMessage.MapiHelperInterop.MapiRecipDesc
            {
                RecipientClass = (int)RecipientType,
            };
            if (string.IsNullOrEmpty(DisplayName))
            {
                interop.Name = Address;
            }
            else
            {
                interop.Name = DisplayName;
                interop.Address = Address;
            }
            return interop;
        }
    }
}
