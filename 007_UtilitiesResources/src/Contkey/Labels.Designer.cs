namespace Utilities.Resources.Contkey {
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
    public class Labels {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Labels() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Utilities.Resources.Contkey.Labels", typeof(Labels).Assembly);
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
        ///   Sucht eine lokalisierte Zeichenfolge, die Beteiligte ähnelt.
        /// </summary>
        public static string Beteiligte {
            get {
                return ResourceManager.GetString("Beteiligte", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FahrzeugBeschreibung ähnelt.
        /// </summary>
        public static string FahrzeugBeschreibung_Kurz {
            get {
                return ResourceManager.GetString("FahrzeugBeschreibung_Kurz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FahrzeugKennzeichen ähnelt.
        /// </summary>
        public static string FahrzeugKennzeichen_Kurz {
            get {
                return ResourceManager.GetString("FahrzeugKennzeichen_Kurz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Schlüssel bearbeiten ähnelt.
        /// </summary>
        public static string formTitleEditKey {
            get {
                return ResourceManager.GetString("formTitleEditKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Profil bearbeiten ähnelt.
        /// </summary>
        public static string formTitleEditProfile {
            get {
                return ResourceManager.GetString("formTitleEditProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Übergabe bearbeiten ähnelt.
        /// </summary>
        public static string formTitleEditTransfer {
            get {
                return ResourceManager.GetString("formTitleEditTransfer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Schlüssel ähnelt.
        /// </summary>
        public static string formTitleFindKeys {
            get {
                return ResourceManager.GetString("formTitleFindKeys", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Profile ähnelt.
        /// </summary>
        public static string formTitleFindProfiles {
            get {
                return ResourceManager.GetString("formTitleFindProfiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Übergaben ähnelt.
        /// </summary>
        public static string formTitleFindTransfers {
            get {
                return ResourceManager.GetString("formTitleFindTransfers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Schlüssel ähnelt.
        /// </summary>
        public static string key {
            get {
                return ResourceManager.GetString("key", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Schlüssel ähnelt.
        /// </summary>
        public static string keys {
            get {
                return ResourceManager.GetString("keys", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Profilart ähnelt.
        /// </summary>
        public static string ProfilArt {
            get {
                return ResourceManager.GetString("ProfilArt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Profilart ähnelt.
        /// </summary>
        public static string ProfilArt_Kurz {
            get {
                return ResourceManager.GetString("ProfilArt_Kurz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Profil ähnelt.
        /// </summary>
        public static string profile {
            get {
                return ResourceManager.GetString("profile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Profile ähnelt.
        /// </summary>
        public static string profiles {
            get {
                return ResourceManager.GetString("profiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Profilhersteller ähnelt.
        /// </summary>
        public static string ProfilHersteller {
            get {
                return ResourceManager.GetString("ProfilHersteller", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Profil-ID ähnelt.
        /// </summary>
        public static string ProfilId {
            get {
                return ResourceManager.GetString("ProfilId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Profil-ID ähnelt.
        /// </summary>
        public static string ProfilId_Kurz {
            get {
                return ResourceManager.GetString("ProfilId_Kurz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Profilnummer ähnelt.
        /// </summary>
        public static string ProfilNummer {
            get {
                return ResourceManager.GetString("ProfilNummer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Profilnr ähnelt.
        /// </summary>
        public static string ProfilNummer_Kurz {
            get {
                return ResourceManager.GetString("ProfilNummer_Kurz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Schlüsselart ähnelt.
        /// </summary>
        public static string SchluesselArt {
            get {
                return ResourceManager.GetString("SchluesselArt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Schlüsselart ähnelt.
        /// </summary>
        public static string SchluesselArt_Kurz {
            get {
                return ResourceManager.GetString("SchluesselArt_Kurz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Schlüssel-ID ähnelt.
        /// </summary>
        public static string SchluesselId {
            get {
                return ResourceManager.GetString("SchluesselId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Schlüssel-ID ähnelt.
        /// </summary>
        public static string SchluesselId_Kurz {
            get {
                return ResourceManager.GetString("SchluesselId_Kurz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Schlüsselnummer ähnelt.
        /// </summary>
        public static string SchluesselNummer {
            get {
                return ResourceManager.GetString("SchluesselNummer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Schlüsselnr ähnelt.
        /// </summary>
        public static string SchluesselNummer_Kurz {
            get {
                return ResourceManager.GetString("SchluesselNummer_Kurz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Schlüsselstatus ähnelt.
        /// </summary>
        public static string SchluesselStatus {
            get {
                return ResourceManager.GetString("SchluesselStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Übergabe ähnelt.
        /// </summary>
        public static string transfer {
            get {
                return ResourceManager.GetString("transfer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Übergabe an ähnelt.
        /// </summary>
        public static string TransferAn {
            get {
                return ResourceManager.GetString("TransferAn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Übergabe an ähnelt.
        /// </summary>
        public static string TransferAn_Kurz {
            get {
                return ResourceManager.GetString("TransferAn_Kurz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Übergabeart ähnelt.
        /// </summary>
        public static string TransferArt {
            get {
                return ResourceManager.GetString("TransferArt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Übergabeart ähnelt.
        /// </summary>
        public static string TransferArt_Kurz {
            get {
                return ResourceManager.GetString("TransferArt_Kurz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Übergabe-ID ähnelt.
        /// </summary>
        public static string TransferId {
            get {
                return ResourceManager.GetString("TransferId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Übergabe-ID ähnelt.
        /// </summary>
        public static string TransferId_Kurz {
            get {
                return ResourceManager.GetString("TransferId_Kurz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Übergabenummer ähnelt.
        /// </summary>
        public static string TransferNummer {
            get {
                return ResourceManager.GetString("TransferNummer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Übergabenr ähnelt.
        /// </summary>
        public static string TransferNummer_Kurz {
            get {
                return ResourceManager.GetString("TransferNummer_Kurz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Übergabeort ähnelt.
        /// </summary>
        public static string TransferOrt {
            get {
                return ResourceManager.GetString("TransferOrt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Übergabeort ähnelt.
        /// </summary>
        public static string TransferOrt_Kurz {
            get {
                return ResourceManager.GetString("TransferOrt_Kurz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Übergaben ähnelt.
        /// </summary>
        public static string transfers {
            get {
                return ResourceManager.GetString("transfers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Übergabe von ähnelt.
        /// </summary>
        public static string TransferVon {
            get {
                return ResourceManager.GetString("TransferVon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Übergabe von ähnelt.
        /// </summary>
        public static string TransferVon_Kurz {
            get {
                return ResourceManager.GetString("TransferVon_Kurz", resourceCulture);
            }
        }
    }
}
