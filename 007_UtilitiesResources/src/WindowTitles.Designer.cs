namespace Utilities.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class WindowTitles {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal WindowTitles() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Utilities.Resources.WindowTitles", typeof(WindowTitles).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close program.
        /// </summary>
        public static string closeProgram {
            get {
                return ResourceManager.GetString("closeProgram", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close window.
        /// </summary>
        public static string closeWindow {
            get {
                return ResourceManager.GetString("closeWindow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Confirm deletion.
        /// </summary>
        public static string confirmDeletion {
            get {
                return ResourceManager.GetString("confirmDeletion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Confirm overwrite.
        /// </summary>
        public static string confirmOverwrite {
            get {
                return ResourceManager.GetString("confirmOverwrite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warning, can&apos;t save.
        /// </summary>
        public static string couldNotSave {
            get {
                return ResourceManager.GetString("couldNotSave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Program error.
        /// </summary>
        public static string error {
            get {
                return ResourceManager.GetString("error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error copying file.
        /// </summary>
        public static string errorCopyingFile {
            get {
                return ResourceManager.GetString("errorCopyingFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error creating directory.
        /// </summary>
        public static string errorCreatingDirectory {
            get {
                return ResourceManager.GetString("errorCreatingDirectory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error  creating file.
        /// </summary>
        public static string errorCreatingFile {
            get {
                return ResourceManager.GetString("errorCreatingFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error importing file.
        /// </summary>
        public static string errorImportingFile {
            get {
                return ResourceManager.GetString("errorImportingFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error loading file.
        /// </summary>
        public static string errorLoadingFile {
            get {
                return ResourceManager.GetString("errorLoadingFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error loading license information.
        /// </summary>
        public static string errorLoadingLicenseInfos {
            get {
                return ResourceManager.GetString("errorLoadingLicenseInfos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error opening e-mail client.
        /// </summary>
        public static string errorOpeningEmail {
            get {
                return ResourceManager.GetString("errorOpeningEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error sending e-mail.
        /// </summary>
        public static string errorSendingEmail {
            get {
                return ResourceManager.GetString("errorSendingEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insufficient rights.
        /// </summary>
        public static string insufficientRights {
            get {
                return ResourceManager.GetString("insufficientRights", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wrong date.
        /// </summary>
        public static string invalidDate {
            get {
                return ResourceManager.GetString("invalidDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wrong directory.
        /// </summary>
        public static string invalidDirectory {
            get {
                return ResourceManager.GetString("invalidDirectory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wrong fiscal year.
        /// </summary>
        public static string invalidFiscalYear {
            get {
                return ResourceManager.GetString("invalidFiscalYear", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wrong input.
        /// </summary>
        public static string invalidInput {
            get {
                return ResourceManager.GetString("invalidInput", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wrong date.
        /// </summary>
        public static string invalidLoginDate {
            get {
                return ResourceManager.GetString("invalidLoginDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wrong password.
        /// </summary>
        public static string invalidLoginPassword {
            get {
                return ResourceManager.GetString("invalidLoginPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wrong user.
        /// </summary>
        public static string invalidLoginUser {
            get {
                return ResourceManager.GetString("invalidLoginUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wrong operation.
        /// </summary>
        public static string invalidOperation {
            get {
                return ResourceManager.GetString("invalidOperation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wrong selection.
        /// </summary>
        public static string invalidSelection {
            get {
                return ResourceManager.GetString("invalidSelection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wrong time.
        /// </summary>
        public static string invalidTime {
            get {
                return ResourceManager.GetString("invalidTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sign in.
        /// </summary>
        public static string login {
            get {
                return ResourceManager.GetString("login", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Program error.
        /// </summary>
        public static string programError {
            get {
                return ResourceManager.GetString("programError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save as Excel.
        /// </summary>
        public static string saveAsExcel {
            get {
                return ResourceManager.GetString("saveAsExcel", resourceCulture);
            }
        }

        public static string saveAsExcelFmt
        {
            get
            {
                return ResourceManager.GetString("saveAsExcelFmt", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Caution.
        /// </summary>
        public static string warning {
            get {
                return ResourceManager.GetString("warning", resourceCulture);
            }
        }
    }
}
