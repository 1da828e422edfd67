/*
 * Declares the handler type for events carrying CheckSuccessEventArgs.
 */
namespace Utilities.Components
{
    public delegate void CheckSuccessEventHandler(object sender, CheckSuccessEventArgs args);
}
