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
    public class Messages {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Messages() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Utilities.Resources.Dravotix.Messages", typeof(Messages).Assembly);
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
        ///   Sucht eine lokalisierte Zeichenfolge, die Möchten Sie die Bank {0} wirklich löschen? Es ist nicht möglich, die Eingabe rückgängig zu machen. ähnelt.
        /// </summary>
        public static string confirmDeletionOfBank {
            get {
                return ResourceManager.GetString("confirmDeletionOfBank", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Möchten Sie das Unternehmen {0} wirklich löschen? Es ist nicht möglich, die Eingabe rückgängig zu machen. ähnelt.
        /// </summary>
        public static string confirmDeletionOfCompany {
            get {
                return ResourceManager.GetString("confirmDeletionOfCompany", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Möchten Sie die Versicherung {0} wirklich löschen? Es ist nicht möglich, die Eingabe rückgängig zu machen. ähnelt.
        /// </summary>
        public static string confirmDeletionOfInsuranceCompany {
            get {
                return ResourceManager.GetString("confirmDeletionOfInsuranceCompany", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Möchten Sie das Grundbuchamt {0} wirklich löschen? Es ist nicht möglich, die Eingabe rückgängig zu machen. ähnelt.
        /// </summary>
        public static string confirmDeletionOfLandRegister {
            get {
                return ResourceManager.GetString("confirmDeletionOfLandRegister", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Möchten Sie die Postleitzahl {0} wirklich löschen? Es ist nicht möglich, die Eingabe rückgängig zu machen. ähnelt.
        /// </summary>
        public static string confirmDeletionOfPostalCode {
            get {
                return ResourceManager.GetString("confirmDeletionOfPostalCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Möchten Sie die Liegenschaft {0} wirklich löschen? Es ist nicht möglich, die Eingabe rückgängig zu machen. ähnelt.
        /// </summary>
        public static string confirmDeletionOfRealEstate {
            get {
                return ResourceManager.GetString("confirmDeletionOfRealEstate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Möchten Sie das Finanzamt {0} wirklich löschen? Es ist nicht möglich, die Eingabe rückgängig zu machen. ähnelt.
        /// </summary>
        public static string confirmDeletionOfTaxOffice {
            get {
                return ResourceManager.GetString("confirmDeletionOfTaxOffice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Möchten Sie den Nutzer {0} wirklich löschen? Es ist nicht möglich, die Eingabe rückgängig zu machen. ähnelt.
        /// </summary>
        public static string confirmDeletionOfUser {
            get {
                return ResourceManager.GetString("confirmDeletionOfUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Das MigraDoc-Dokument konnte nicht initialisiert werden. ähnelt.
        /// </summary>
        public static string couldNotInitializeMigraDocDocument {
            get {
                return ResourceManager.GetString("couldNotInitializeMigraDocDocument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sie haben nicht genug Rechte Banken zu bearbeiten. ähnelt.
        /// </summary>
        public static string insufficientRightsToEditBanks {
            get {
                return ResourceManager.GetString("insufficientRightsToEditBanks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sie haben nicht genug Rechte Unternehmen zu bearbeiten. ähnelt.
        /// </summary>
        public static string insufficientRightsToEditCompanies {
            get {
                return ResourceManager.GetString("insufficientRightsToEditCompanies", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sie haben nicht genug Rechte Versicherungen zu bearbeiten. ähnelt.
        /// </summary>
        public static string insufficientRightsToEditInsuranceCompanies {
            get {
                return ResourceManager.GetString("insufficientRightsToEditInsuranceCompanies", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sie haben nicht genug Rechte Grundbuchämter zu bearbeiten. ähnelt.
        /// </summary>
        public static string insufficientRightsToEditLandRegisters {
            get {
                return ResourceManager.GetString("insufficientRightsToEditLandRegisters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sie haben nicht genug Rechte Postleitzahlen zu bearbeiten. ähnelt.
        /// </summary>
        public static string insufficientRightsToEditPostalCodes {
            get {
                return ResourceManager.GetString("insufficientRightsToEditPostalCodes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sie haben nicht genug Rechte Finanzämter zu bearbeiten. ähnelt.
        /// </summary>
        public static string insufficientRightsToEditTaxOffices {
            get {
                return ResourceManager.GetString("insufficientRightsToEditTaxOffices", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sie haben nicht genug Rechte Vorschreibungen zu bearbeiten. ähnelt.
        /// </summary>
        public static string insufficientRightsToEditVorschreibungen {
            get {
                return ResourceManager.GetString("insufficientRightsToEditVorschreibungen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sie haben nicht genug Rechte Adressetiketten zu drucken. ähnelt.
        /// </summary>
        public static string insufficientRightsToPrintAdressStickers {
            get {
                return ResourceManager.GetString("insufficientRightsToPrintAdressStickers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sie haben nicht genug Rechte Erlagscheine zu drucken. ähnelt.
        /// </summary>
        public static string insufficientRightsToPrintPaymentSlips {
            get {
                return ResourceManager.GetString("insufficientRightsToPrintPaymentSlips", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sie haben nicht genug Rechte Liegenschaftslisten zu drucken. ähnelt.
        /// </summary>
        public static string insufficientRightsToPrintRealEstateLists {
            get {
                return ResourceManager.GetString("insufficientRightsToPrintRealEstateLists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sie haben nicht genug Rechte Benutzerabrechnungen zu drucken. ähnelt.
        /// </summary>
        public static string insufficientRightsToPrintResidentSettlements {
            get {
                return ResourceManager.GetString("insufficientRightsToPrintResidentSettlements", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sie haben nicht genug Rechte Vorschreibungen zu drucken. ähnelt.
        /// </summary>
        public static string insufficientRightsToPrintVorschreibungen {
            get {
                return ResourceManager.GetString("insufficientRightsToPrintVorschreibungen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sie haben nicht genug Rechte Zinslisten zu drucken. ähnelt.
        /// </summary>
        public static string insufficientRightsToPrintZinslisten {
            get {
                return ResourceManager.GetString("insufficientRightsToPrintZinslisten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Task: {0} - Cancelled.\r\n ähnelt.
        /// </summary>
        public static string namedTaskForProperty_Cancelled {
            get {
                return ResourceManager.GetString("namedTaskForProperty_Cancelled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Task: {0} - Cancelled.\r\n{1} ähnelt.
        /// </summary>
        public static string namedTaskForProperty_CancelledWithInfo {
            get {
                return ResourceManager.GetString("namedTaskForProperty_CancelledWithInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Task: {0} - Failed.\r\n ähnelt.
        /// </summary>
        public static string namedTaskForProperty_Failure {
            get {
                return ResourceManager.GetString("namedTaskForProperty_Failure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Task: {0} - Failed.\r\n{1} ähnelt.
        /// </summary>
        public static string namedTaskForProperty_FailureWithInfo {
            get {
                return ResourceManager.GetString("namedTaskForProperty_FailureWithInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Task: {0} - Skipped.\r\n ähnelt.
        /// </summary>
        public static string namedTaskForProperty_Skipped {
            get {
                return ResourceManager.GetString("namedTaskForProperty_Skipped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Task: {0} - Skipped.\r\n{1} ähnelt.
        /// </summary>
        public static string namedTaskForProperty_SkippedWithInfo {
            get {
                return ResourceManager.GetString("namedTaskForProperty_SkippedWithInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Task: {0} - Started.\r\n ähnelt.
        /// </summary>
        public static string namedTaskForProperty_Start {
            get {
                return ResourceManager.GetString("namedTaskForProperty_Start", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Task: {0} - Started.\r\n{1} ähnelt.
        /// </summary>
        public static string namedTaskForProperty_StartWithInfo {
            get {
                return ResourceManager.GetString("namedTaskForProperty_StartWithInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Task: {0} - Succeeded.\r\n ähnelt.
        /// </summary>
        public static string namedTaskForProperty_Success {
            get {
                return ResourceManager.GetString("namedTaskForProperty_Success", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Task: {0} - Succeeded.\r\n{1} ähnelt.
        /// </summary>
        public static string namedTaskForProperty_SuccessWithInfo {
            get {
                return ResourceManager.GetString("namedTaskForProperty_SuccessWithInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Task for {0} and {1} - Cancelled.\r\n ähnelt.
        /// </summary>
        public static string namedTaskForPropertyAndResident_Cancelled {
            get {
                return ResourceManager.GetString("namedTaskForPropertyAndResident_Cancelled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Task for {0} and {1} - Cancelled.\r\n{2} ähnelt.
        /// </summary>
        public static string namedTaskForPropertyAndResident_CancelledWithInfo {
            get {
                return ResourceManager.GetString("namedTaskForPropertyAndResident_CancelledWithInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Task for {0} and {1} - Failed.\r\n ähnelt.
        /// </summary>
        public static string namedTaskForPropertyAndResident_Failure {
            get {
                return ResourceManager.GetString("namedTaskForPropertyAndResident_Failure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Task for {0} and {1} - Failed.\r\n{2} ähnelt.
        /// </summary>
        public static string namedTaskForPropertyAndResident_FailureWithInfo {
            get {
                return ResourceManager.GetString("namedTaskForPropertyAndResident_FailureWithInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Task for {0} and {1} - Skipped.\r\n ähnelt.
        /// </summary>
        public static string namedTaskForPropertyAndResident_Skipped {
            get {
                return ResourceManager.GetString("namedTaskForPropertyAndResident_Skipped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Task for {0} and {1} - Skipped.\r\n{2} ähnelt.
        /// </summary>
        public static string namedTaskForPropertyAndResident_SkippedWithInfo {
            get {
                return ResourceManager.GetString("namedTaskForPropertyAndResident_SkippedWithInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Task for {0} and {1} - Started.\r\n ähnelt.
        /// </summary>
        public static string namedTaskForPropertyAndResident_Start {
            get {
                return ResourceManager.GetString("namedTaskForPropertyAndResident_Start", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Task for {0} and {1} - Started.\r\n{2} ähnelt.
        /// </summary>
        public static string namedTaskForPropertyAndResident_StartWithInfo {
            get {
                return ResourceManager.GetString("namedTaskForPropertyAndResident_StartWithInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Task for {0} and {1} - Succeeded.\r\n ähnelt.
        /// </summary>
        public static string namedTaskForPropertyAndResident_Success {
            get {
                return ResourceManager.GetString("namedTaskForPropertyAndResident_Success", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Task for {0} and {1} - Succeeded.\r\n{2} ähnelt.
        /// </summary>
        public static string namedTaskForPropertyAndResident_SuccessWithInfo {
            get {
                return ResourceManager.GetString("namedTaskForPropertyAndResident_SuccessWithInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Task for {0} and {1} - Cancelled.\r\n ähnelt.
        /// </summary>
        public static string namedTaskForPropertyAndSettlementTable_Cancelled {
            get {
                return ResourceManager.GetString("namedTaskForPropertyAndSettlementTable_Cancelled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Task for {0} and {1} - Cancelled.\r\n{2} ähnelt.
        /// </summary>
        public static string namedTaskForPropertyAndSettlementTable_CancelledWithInfo {
            get {
                return ResourceManager.GetString("namedTaskForPropertyAndSettlementTable_CancelledWithInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Task for {0} and {1} - Failed.\r\n ähnelt.
        /// </summary>
        public static string namedTaskForPropertyAndSettlementTable_Failure {
            get {
                return ResourceManager.GetString("namedTaskForPropertyAndSettlementTable_Failure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Task for {0} and {1} - Failed.\r\n{2} ähnelt.
        /// </summary>
        public static string namedTaskForPropertyAndSettlementTable_FailureWithInfo {
            get {
                return ResourceManager.GetString("namedTaskForPropertyAndSettlementTable_FailureWithInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Task for {0} and {1} - Skipped.\r\n ähnelt.
        /// </summary>
        public static string namedTaskForPropertyAndSettlementTable_Skipped {
            get {
                return ResourceManager.GetString("namedTaskForPropertyAndSettlementTable_Skipped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Task for {0} and {1} - Skipped.\r\n{2} ähnelt.
        /// </summary>
        public static string namedTaskForPropertyAndSettlementTable_SkippedWithInfo {
            get {
                return ResourceManager.GetString("namedTaskForPropertyAndSettlementTable_SkippedWithInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Task for {0} and {1} - Started.\r\n ähnelt.
        /// </summary>
        public static string namedTaskForPropertyAndSettlementTable_Start {
            get {
                return ResourceManager.GetString("namedTaskForPropertyAndSettlementTable_Start", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Task for {0} and {1} - Started.\r\n{2} ähnelt.
        /// </summary>
        public static string namedTaskForPropertyAndSettlementTable_StartWithInfo {
            get {
                return ResourceManager.GetString("namedTaskForPropertyAndSettlementTable_StartWithInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Task for {0} and {1} - Succeeded.\r\n ähnelt.
        /// </summary>
        public static string namedTaskForPropertyAndSettlementTable_Success {
            get {
                return ResourceManager.GetString("namedTaskForPropertyAndSettlementTable_Success", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Task for {0} and {1} - Succeeded.\r\n{2} ähnelt.
        /// </summary>
        public static string namedTaskForPropertyAndSettlementTable_SuccessWithInfo {
            get {
                return ResourceManager.GetString("namedTaskForPropertyAndSettlementTable_SuccessWithInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fehler beim Erstellen des Layouts der Zinsliste. ähnelt.
        /// </summary>
        public static string PrintZinslisteLayoutError {
            get {
                return ResourceManager.GetString("PrintZinslisteLayoutError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erstelle das Layout der Zinsliste. ähnelt.
        /// </summary>
        public static string PrintZinslisteLayoutStart {
            get {
                return ResourceManager.GetString("PrintZinslisteLayoutStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Das Layout der Zinsliste wurde erstellt. ähnelt.
        /// </summary>
        public static string PrintZinslisteLayoutSuccess {
            get {
                return ResourceManager.GetString("PrintZinslisteLayoutSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Es ist ein Fehler unbekannter Ursache in PrintZinslisteLoadingData aufgetreten. ähnelt.
        /// </summary>
        public static string PrintZinslisteLoadingDataError {
            get {
                return ResourceManager.GetString("PrintZinslisteLoadingDataError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Für das Objekt keine 1-monatige Vorschreibung wurde gefunden. ähnelt.
        /// </summary>
        public static string PrintZinslisteLoadingDataErrorKeineNutzer1M {
            get {
                return ResourceManager.GetString("PrintZinslisteLoadingDataErrorKeineNutzer1M", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Für das Objekt wurden keine Nutzer gefunden. ähnelt.
        /// </summary>
        public static string PrintZinslisteLoadingDataErrorKeineNutzerZR {
            get {
                return ResourceManager.GetString("PrintZinslisteLoadingDataErrorKeineNutzerZR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Für den ausgewählten Nutzer konnte keine 1-monatige Vorschreibung gefunden werden. ähnelt.
        /// </summary>
        public static string PrintZinslisteLoadingDataErrorKeineVorschreibung1M {
            get {
                return ResourceManager.GetString("PrintZinslisteLoadingDataErrorKeineVorschreibung1M", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Für die ausgewählten Nutzer konnten keine Vorschreibungen gefunden werden. ähnelt.
        /// </summary>
        public static string PrintZinslisteLoadingDataErrorKeineVorschreibungZR {
            get {
                return ResourceManager.GetString("PrintZinslisteLoadingDataErrorKeineVorschreibungZR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ohne Angabe eines Objektes können keine Listen erstellt werden. ähnelt.
        /// </summary>
        public static string PrintZinslisteLoadingDataErrorKeinObjekt {
            get {
                return ResourceManager.GetString("PrintZinslisteLoadingDataErrorKeinObjekt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hole die Daten für die Zinsliste. ähnelt.
        /// </summary>
        public static string PrintZinslisteLoadingDataStart {
            get {
                return ResourceManager.GetString("PrintZinslisteLoadingDataStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die Daten für die Zinsliste wurden geholt. ähnelt.
        /// </summary>
        public static string PrintZinslisteLoadingDataSuccess {
            get {
                return ResourceManager.GetString("PrintZinslisteLoadingDataSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sie müssen mindestens einen Nutzungszustand auswählen. ähnelt.
        /// </summary>
        public static string youHaveToSelectAtLeastOneInhabitationState {
            get {
                return ResourceManager.GetString("youHaveToSelectAtLeastOneInhabitationState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sie müssen mindestens eine Zahlungsart auswählen. ähnelt.
        /// </summary>
        public static string youHaveToSelectAtLeastOnePaymentMethod {
            get {
                return ResourceManager.GetString("youHaveToSelectAtLeastOnePaymentMethod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sie müssen mindestens eine Liegenschaft auswählen. ähnelt.
        /// </summary>
        public static string youHaveToSelectAtLeastOneRealEstate {
            get {
                return ResourceManager.GetString("youHaveToSelectAtLeastOneRealEstate", resourceCulture);
            }
        }
    }
}
