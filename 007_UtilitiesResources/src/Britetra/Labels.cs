/*
 * Exposes a set of fixed texts as static string properties, each one a lookup of a same-named key
 * in an embedded resource set. Every property goes through the lazily built ResourceManager and
 * passes the class-wide Culture value, so one assignment to Culture changes the language of all of
 * them at once. With Culture left null, each lookup follows the calling thread's current UI
 * culture and falls back through parent cultures to the neutral resources. No text is stored in
 * the class itself; every property read repeats the lookup and returns the raw resource string.
 */
namespace Utilities.Resources.Britetra {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen Sie dann ResGen
    // mit der Option /str erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Labels {
        
        /// <summary>
        /// Null until the first read of ResourceManager; after that the one instance is reused by
        /// every property of this class.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Null unless Culture is assigned; a null value makes GetString use the current thread's
        /// UI culture on each call.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// Internal, so code outside the assembly cannot create instances; all useful members are
        /// static and need no instance.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Labels() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The instance is created only on first use, so loading the type alone does not
                // touch the resource set.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name has to match the manifest name of the embedded resources in
                    // this assembly; if it does not, the first GetString call throws
                    // MissingManifestResourceException instead of returning null.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Utilities.Resources.Britetra.Labels", typeof(Labels).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            // Static and shared by the whole process: setting it, for example to a German culture,
            // switches every property of this class for all threads, while Messages keeps its own
            // separate Culture.
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// The key literal must match an entry name in the .resx; GetString returns null when no
        /// culture in the fallback chain has that key.
        /// </summary>
        public static string actualBooking {
            get {
                return ResourceManager.GetString("actualBooking", resourceCulture);
            }
        }
        
        /// <summary>
        /// Singular and plural are separate keys, each looked up and translated on its own; the
        /// plural is never derived from the singular.
        /// </summary>
        public static string creditTransfer {
            get {
                return ResourceManager.GetString("creditTransfer", resourceCulture);
            }
        }
        
        public static string creditTransfers {
            get {
                return ResourceManager.GetString("creditTransfers", resourceCulture);
            }
        }
        
        public static string directDebit {
            get {
                return ResourceManager.GetString("directDebit", resourceCulture);
            }
        }
        
        public static string directDebits {
            get {
                return ResourceManager.GetString("directDebits", resourceCulture);
            }
        }
        
        public static string endToEndId {
            get {
                return ResourceManager.GetString("endToEndId", resourceCulture);
            }
        }
        
        /// <summary>
        /// The string literal, not the property name, is what gets looked up, so renaming a
        /// property leaves it reading the old key unless the literal and the .resx entry change
        /// with it.
        /// </summary>
        public static string executeActualBooking {
            get {
                return ResourceManager.GetString("executeActualBooking", resourceCulture);
            }
        }
        
        public static string executeTrialBooking {
            get {
                return ResourceManager.GetString("executeTrialBooking", resourceCulture);
            }
        }
        
        public static string paymentReference {
            get {
                return ResourceManager.GetString("paymentReference", resourceCulture);
            }
        }
        
        public static string paymentReferences {
            get {
                return ResourceManager.GetString("paymentReferences", resourceCulture);
            }
        }
        
        /// <summary>
        /// The three printReportOf… keys are independent entries; a translation missing for one of
        /// them falls back to the neutral text without affecting the other two.
        /// </summary>
        public static string printReportOfActualBooking {
            get {
                return ResourceManager.GetString("printReportOfActualBooking", resourceCulture);
            }
        }
        
        public static string printReportOfImport {
            get {
                return ResourceManager.GetString("printReportOfImport", resourceCulture);
            }
        }
        
        public static string printReportOfTrialBooking {
            get {
                return ResourceManager.GetString("printReportOfTrialBooking", resourceCulture);
            }
        }
        
        public static string trialBooking {
            get {
                return ResourceManager.GetString("trialBooking", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like every property here, a null result from a missing key is handed to the caller
        /// unchanged.
        /// </summary>
        public static string updateBookingTexts {
            get {
                return ResourceManager.GetString("updateBookingTexts", resourceCulture);
            }
        }
    }
}
