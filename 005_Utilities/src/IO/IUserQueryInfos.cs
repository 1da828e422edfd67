using System.Windows.Forms;

namespace Utilities.IO
{
   /// <summary>The icon of a message; the values are those of <see cref="MessageBoxIcon"/>.</summary>
   public enum UserQueryKind
   {
      None = MessageBoxIcon.None,
      Error = MessageBoxIcon.Error,
      UserInputError = MessageBoxIcon.Error,
      Question = MessageBoxIcon.Question,
      Warning = MessageBoxIcon.Warning,
      Alert = MessageBoxIcon.Warning,
      Icon = MessageBoxIcon.Exclamation,
      Information = MessageBoxIcon.Information
   }

   /// <summary>The buttons offered; the values are those of <see cref="MessageBoxButtons"/>.</summary>
   public enum UserQueryResponse
   {
      OK = MessageBoxButtons.OK,
      Ok = MessageBoxButtons.OK,
      OKCancel = MessageBoxButtons.OKCancel,
      AbortRetryIgnore = MessageBoxButtons.AbortRetryIgnore,
      YesNoCancel = MessageBoxButtons.YesNoCancel,
      YesNo = MessageBoxButtons.YesNo,
      RetryCancel = MessageBoxButtons.RetryCancel
   }

   /// <summary>The answer; the values are those of <see cref="DialogResult"/>, plus the answers for all items.</summary>
   public enum UserQueryResult
   {
      None = DialogResult.None,
      OK = DialogResult.OK,
      Cancel = DialogResult.Cancel,
      Abort = DialogResult.Abort,
      Retry = DialogResult.Retry,
      Ignore = DialogResult.Ignore,
      Yes = DialogResult.Yes,
      No = DialogResult.No,
      YesToAll = 8,
      NoToAll = 9
   }

   public interface IUserQueryInfos
   {
      string Message { get; }

      string Title { get; }

      UserQueryKind Icon { get; }

      UserQueryResponse Buttons { get; }

      bool AllowYesToAll { get; }

      bool AllowNoToAll { get; }

      IWin32Window? Owner { get; }

      Control? Control { get; }
   }

   public delegate void DisplayMessageCallback(IUserQueryInfos infos);

   public delegate UserQueryResult UserQueryCallback(IUserQueryInfos infos);
}
