/*
 * Carries the text, title, icon, buttons, yes-to-all and no-to-all options and the owner window
 * for one message or question shown to the user, as FileUtils builds when a shell start fails.
 */
using System.Windows.Forms;

namespace Utilities.IO;

public record UserQueryInfos : IUserQueryInfos
{
    public UserQueryInfos(string message, ForceParameterNames fpn = ForceParameterNames.Value, string title = "",
        UserQueryKind icon = UserQueryKind.None, UserQueryResponse buttons = UserQueryResponse.OK, bool allowYesToAll = false,
        bool allowNoToAll = false, IWin32Window? owner = null, Control? control = null)
    {
        // A null message or title becomes an empty string. The init-only properties let callers
        // replace values with an object initializer, as OpenDocument does for Title.
        Message = message ?? string.Empty;
        Title = title ?? string.Empty;
        Icon = icon;
        Buttons = buttons;
        AllowYesToAll = allowYesToAll;
        AllowNoToAll = allowNoToAll;
        Owner = owner;
        Control = control;
    }

    public string Message { get; init; }
    public string Title { get; init; }
    public UserQueryKind Icon { get; init; }
    public UserQueryResponse Buttons { get; init; }
    public bool AllowYesToAll { get; init; }
    public bool AllowNoToAll { get; init; }
    public IWin32Window? Owner { get; init; }
    public Control? Control { get; init; }
}
