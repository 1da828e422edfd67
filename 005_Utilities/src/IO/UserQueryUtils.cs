/*
 * Shows WinForms message boxes from the owner, message, title, buttons and icon held in an
 * IUserQueryInfos. Each method throws on null infos and blocks until the user answers. The Yes/No
 * variants reduce the answer to a bool, and the other queries return a UserQueryResult.
 */
using System;
using System.Windows.Forms;

namespace Utilities.IO
{
    public static class UserQueryUtils
    {
        public static void StdDisplayMessage(IUserQueryInfos infos)
        {
            if (infos == null) throw new ArgumentNullException(nameof(infos));

            // Icon and Buttons are cast numerically, so their values must equal the matching
            // MessageBoxIcon and MessageBoxButtons values.
            MessageBox.Show(infos.Owner, infos.Message, infos.Title, MessageBoxButtons.OK, (MessageBoxIcon)infos.Icon);
        }

        public static UserQueryResult StdUserQuery(IUserQueryInfos infos)
        {
            if (infos == null) throw new ArgumentNullException(nameof(infos));

            // The DialogResult is cast straight to UserQueryResult, which relies on both enums
            // sharing numeric values, unlike the explicit mapping in StdUserQueryYesNoCancel.
            return (UserQueryResult)MessageBox.Show(infos.Owner, infos.Message, infos.Title, (MessageBoxButtons)infos.Buttons, (MessageBoxIcon)infos.Icon);
        }

        public static bool StdUserQueryYesNo(IUserQueryInfos infos)
        {
            if (infos == null) throw new ArgumentNullException(nameof(infos));

            return DialogResult.Yes == MessageBox.Show(infos.Owner, infos.Message, infos.Title, MessageBoxButtons.YesNo, (MessageBoxIcon)infos.Icon);
        }

        public static bool StdUserQueryYesNoDefaultToYes(IUserQueryInfos infos)
        {
            if (infos == null) throw new ArgumentNullException(nameof(infos));

            // Button1 is Yes, so pressing Enter answers true.
            return DialogResult.Yes == MessageBox.Show(infos.Owner, infos.Message, infos.Title, MessageBoxButtons.YesNo, (MessageBoxIcon)infos.Icon, MessageBoxDefaultButton.Button1);
        }

        public static bool StdUserQueryYesNoDefaultToNo(IUserQueryInfos infos)
        {
            if (infos == null) throw new ArgumentNullException(nameof(infos));

            // Button2 is No, so pressing Enter answers false.
            return DialogResult.Yes == MessageBox.Show(infos.Owner, infos.Message, infos.Title, MessageBoxButtons.YesNo, (MessageBoxIcon)infos.Icon, MessageBoxDefaultButton.Button2);
        }

        public static UserQueryResult StdUserQueryYesNoCancel(IUserQueryInfos infos)
        {
            if (infos == null) throw new ArgumentNullException(nameof(infos));

            var res = MessageBox.Show(infos.Owner, infos.Message, infos.Title, MessageBoxButtons.YesNoCancel, (MessageBoxIcon)infos.Icon);

            // Each DialogResult is mapped by name. With YesNoCancel buttons, only Yes, No or
            // Cancel are expected, and any other value becomes None.
            switch (res)
            {
                case DialogResult.OK:
                    return UserQueryResult.OK;

                case DialogResult.Cancel:
                    return UserQueryResult.Cancel;

                case DialogResult.Abort:
                    return UserQueryResult.Abort;

                case DialogResult.Retry:
                    return UserQueryResult.Retry;

                case DialogResult.Ignore:
                    return UserQueryResult.Ignore;

                case DialogResult.Yes:
                    return UserQueryResult.Yes;

                case DialogResult.No:
                    return UserQueryResult.No;

                default:
                    return UserQueryResult.None;
            }
        }
    }
}
