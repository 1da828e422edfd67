namespace Utilities.Resources.Dravotix {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um Änderungen hinzuzufügen oder zu entfernen, bearbeiten Sie die ".resx"-Datei und führen Sie dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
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
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Utilities.Resources.Dravotix.WindowTitles", typeof(WindowTitles).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcenlookups, die diese stark typisierte Ressourcenklasse verwenden.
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
        ///   Sucht eine lokalisierte Zeichenfolge, die Dravotix ABAL ähnelt.
        /// </summary>
        public static string dravotixAbal {
            get {
                return ResourceManager.GetString("dravotixAbal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dravotix ABAL - Buchung ähnelt.
        /// </summary>
        public static string dravotixAbalTopMenu {
            get {
                return ResourceManager.GetString("dravotixAbalTopMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dravotix_Statistik ähnelt.
        /// </summary>
        public static string contstat {
            get {
                return ResourceManager.GetString("contstat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dravotix Tools ähnelt.
        /// </summary>
        public static string conttools {
            get {
                return ResourceManager.GetString("conttools", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dravotix Tools ähnelt.
        /// </summary>
        public static string easyQuery {
            get {
                return ResourceManager.GetString("easyQuery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vorschreibung Ansicht ähnelt.
        /// </summary>
        public static string editVorschreibung {
            get {
                return ResourceManager.GetString("editVorschreibung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zahlungsdaten Ansicht ähnelt.
        /// </summary>
        public static string editZahlungsdaten {
            get {
                return ResourceManager.GetString("editZahlungsdaten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bank auswählen ähnelt.
        /// </summary>
        public static string findBank {
            get {
                return ResourceManager.GetString("findBank", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Firma auswählen ähnelt.
        /// </summary>
        public static string findCompany {
            get {
                return ResourceManager.GetString("findCompany", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vermieter auswählen ähnelt.
        /// </summary>
        public static string findLandlord {
            get {
                return ResourceManager.GetString("findLandlord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Register auswählen ähnelt.
        /// </summary>
        public static string findLandRegister {
            get {
                return ResourceManager.GetString("findLandRegister", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Liegenschaften auswählen ähnelt.
        /// </summary>
        public static string findRealEstate {
            get {
                return ResourceManager.GetString("findRealEstate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Benutzer auswählen ähnelt.
        /// </summary>
        public static string findResident {
            get {
                return ResourceManager.GetString("findResident", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Finanzamt auswählen ähnelt.
        /// </summary>
        public static string findTaxOffice {
            get {
                return ResourceManager.GetString("findTaxOffice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Benutzer auswählen ähnelt.
        /// </summary>
        public static string findUser {
            get {
                return ResourceManager.GetString("findUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dravotix updaten und patchen ähnelt.
        /// </summary>
        public static string getUpdates {
            get {
                return ResourceManager.GetString("getUpdates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Benutzerabrechnung vorbereiten ähnelt.
        /// </summary>
        public static string prepareResidentSettlement {
            get {
                return ResourceManager.GetString("prepareResidentSettlement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Liegenschaftlist drucken ähnelt.
        /// </summary>
        public static string printPropertyList {
            get {
                return ResourceManager.GetString("printPropertyList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Liegenschaftslisten drucken ähnelt.
        /// </summary>
        public static string printPropertyLists {
            get {
                return ResourceManager.GetString("printPropertyLists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Benutzerabrechnungen drucken ähnelt.
        /// </summary>
        public static string printResidentSettlementsAbal {
            get {
                return ResourceManager.GetString("printResidentSettlementsAbal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Benutzerabrechnungen drucken ähnelt.
        /// </summary>
        public static string printResidentSettlementsUsingTemplate {
            get {
                return ResourceManager.GetString("printResidentSettlementsUsingTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vollmachten drucken ähnelt.
        /// </summary>
        public static string printVollmachten {
            get {
                return ResourceManager.GetString("printVollmachten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zinsliste drucken ähnelt.
        /// </summary>
        public static string printZinsliste {
            get {
                return ResourceManager.GetString("printZinsliste", resourceCulture);
            }
        }
    }
}
