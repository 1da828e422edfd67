/*
 * Supplies the message texts of the same area as static string properties, each reading a
 * same-named key from its own embedded resource set through a lazily created ResourceManager. The
 * key names fall into prefixed families such as adding/added, loading/loaded, saving/saved,
 * missing and invalid, but the class does nothing with that grouping; every property is the same
 * one-line lookup. The Culture value held here applies to all of these properties and is
 * independent of Labels.Culture, so the two classes can be set to different languages. Each read
 * performs a fresh lookup and returns the raw resource text, unformatted.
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
    public class Messages {
        
        /// <summary>
        /// Null until the first read of ResourceManager; afterwards the single instance is reused
        /// by every property below.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Separate from the field of the same name in Labels; while it is null, each lookup uses
        /// the calling thread's current UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// Internal, so no instance can be created outside the assembly; every member worth calling
        /// is static.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Messages() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The null check means construction happens only on first use, and each later
                // access returns the stored instance.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the manifest name of the embedded Messages
                    // resources; a mismatch makes the first property read throw
                    // MissingManifestResourceException rather than return null.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Utilities.Resources.Britetra.Messages", typeof(Messages).Assembly);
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
            // Assigning null restores the default of following the thread's UI culture. Example:
            // with Culture null and a UI culture of de-AT, a lookup tries de-AT, then de, then the
            // neutral resources, and takes the first match.
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// Each property passes a string literal identical to its own name; if the .resx has no
        /// such entry in any culture of the fallback chain, the property returns null instead of
        /// throwing.
        /// </summary>
        public static string addedAllPmtInfToDocument {
            get {
                return ResourceManager.GetString("addedAllPmtInfToDocument", resourceCulture);
            }
        }
        
        public static string addedCdtTrfTxInfToPmtInf {
            get {
                return ResourceManager.GetString("addedCdtTrfTxInfToPmtInf", resourceCulture);
            }
        }
        
        public static string addedDrctDbtTxInfForResident {
            get {
                return ResourceManager.GetString("addedDrctDbtTxInfForResident", resourceCulture);
            }
        }
        
        public static string addedPmtInf {
            get {
                return ResourceManager.GetString("addedPmtInf", resourceCulture);
            }
        }
        
        /// <summary>
        /// The property returns the stored text exactly as it is; any placeholders in that text are
        /// left for the caller to fill, for example with string.Format.
        /// </summary>
        public static string addedResidentWithAmount {
            get {
                return ResourceManager.GetString("addedResidentWithAmount", resourceCulture);
            }
        }
        
        public static string addingCdtTrfTxInfToPmtInf {
            get {
                return ResourceManager.GetString("addingCdtTrfTxInfToPmtInf", resourceCulture);
            }
        }
        
        public static string addingPmtInf {
            get {
                return ResourceManager.GetString("addingPmtInf", resourceCulture);
            }
        }
        
        public static string addingResidentsToFile {
            get {
                return ResourceManager.GetString("addingResidentsToFile", resourceCulture);
            }
        }
        
        public static string collectingDataForResident {
            get {
                return ResourceManager.GetString("collectingDataForResident", resourceCulture);
            }
        }
        
        /// <summary>
        /// The couldNot… keys are ordinary entries like the rest; reading them only returns text
        /// and raises or records nothing by itself.
        /// </summary>
        public static string couldNotFindAccountOfResident {
            get {
                return ResourceManager.GetString("couldNotFindAccountOfResident", resourceCulture);
            }
        }
        
        public static string couldNotFindInvoiceOfResident {
            get {
                return ResourceManager.GetString("couldNotFindInvoiceOfResident", resourceCulture);
            }
        }
        
        public static string couldNotUpdateAccount {
            get {
                return ResourceManager.GetString("couldNotUpdateAccount", resourceCulture);
            }
        }
        
        public static string createdCdtTrfTxInf {
            get {
                return ResourceManager.GetString("createdCdtTrfTxInf", resourceCulture);
            }
        }
        
        public static string createdDocument {
            get {
                return ResourceManager.GetString("createdDocument", resourceCulture);
            }
        }
        
        public static string createdDocumentFor {
            get {
                return ResourceManager.GetString("createdDocumentFor", resourceCulture);
            }
        }
        
        public static string createdDrctDbtTxInfForResident {
            get {
                return ResourceManager.GetString("createdDrctDbtTxInfForResident", resourceCulture);
            }
        }
        
        public static string createdPmtInfFor {
            get {
                return ResourceManager.GetString("createdPmtInfFor", resourceCulture);
            }
        }
        
        /// <summary>
        /// Despite the name, nothing is passed in here; the property only returns the stored text
        /// and counts nothing.
        /// </summary>
        public static string createdPmtInfWithNumberOfEntries {
            get {
                return ResourceManager.GetString("createdPmtInfWithNumberOfEntries", resourceCulture);
            }
        }
        
        /// <summary>
        /// createdV2FileEntries and createdV2FileWithNumberOfRows are distinct keys, so each needs
        /// its own entry in every translated .resx, or its lookup falls back to the neutral text.
        /// </summary>
        public static string createdV2FileEntries {
            get {
                return ResourceManager.GetString("createdV2FileEntries", resourceCulture);
            }
        }
        
        public static string createdV2FileWithNumberOfRows {
            get {
                return ResourceManager.GetString("createdV2FileWithNumberOfRows", resourceCulture);
            }
        }
        
        public static string creatingV2File {
            get {
                return ResourceManager.GetString("creatingV2File", resourceCulture);
            }
        }
        
        public static string creatingV2FileEntries {
            get {
                return ResourceManager.GetString("creatingV2FileEntries", resourceCulture);
            }
        }
        
        public static string creditorAccountSetToIbanBic {
            get {
                return ResourceManager.GetString("creditorAccountSetToIbanBic", resourceCulture);
            }
        }
        
        public static string creditorSetToName {
            get {
                return ResourceManager.GetString("creditorSetToName", resourceCulture);
            }
        }
        
        public static string debtorAccountSetToIbanBic {
            get {
                return ResourceManager.GetString("debtorAccountSetToIbanBic", resourceCulture);
            }
        }
        
        /// <summary>
        /// The properties appear in alphabetical key order, not in any order of use, which is why
        /// discarded… entries come before discarding… ones.
        /// </summary>
        public static string discardedEmptyDocumentFor {
            get {
                return ResourceManager.GetString("discardedEmptyDocumentFor", resourceCulture);
            }
        }
        
        public static string discardedResidentBecauseOfNegativeAmount {
            get {
                return ResourceManager.GetString("discardedResidentBecauseOfNegativeAmount", resourceCulture);
            }
        }
        
        public static string discardingDocument {
            get {
                return ResourceManager.GetString("discardingDocument", resourceCulture);
            }
        }
        
        public static string discardingEmptyPmtInf {
            get {
                return ResourceManager.GetString("discardingEmptyPmtInf", resourceCulture);
            }
        }
        
        /// <summary>
        /// A short generic key; a missing translation makes the lookup fall back toward the neutral
        /// resources rather than fail, and only a key absent everywhere yields null.
        /// </summary>
        public static string error {
            get {
                return ResourceManager.GetString("error", resourceCulture);
            }
        }
        
        public static string errorCreatingPmtInf {
            get {
                return ResourceManager.GetString("errorCreatingPmtInf", resourceCulture);
            }
        }
        
        public static string errorParsingXmlDocument {
            get {
                return ResourceManager.GetString("errorParsingXmlDocument", resourceCulture);
            }
        }
        
        public static string errorSavingV2File {
            get {
                return ResourceManager.GetString("errorSavingV2File", resourceCulture);
            }
        }
        
        /// <summary>
        /// Six invalid… keys split by party and by field; each is looked up independently, so
        /// giving them the same wording requires identical entries in the .resx.
        /// </summary>
        public static string invalidCreditorBIC {
            get {
                return ResourceManager.GetString("invalidCreditorBIC", resourceCulture);
            }
        }
        
        public static string invalidCreditorIBAN {
            get {
                return ResourceManager.GetString("invalidCreditorIBAN", resourceCulture);
            }
        }
        
        public static string invalidRealEstateBIC {
            get {
                return ResourceManager.GetString("invalidRealEstateBIC", resourceCulture);
            }
        }
        
        public static string invalidRealEstateIBAN {
            get {
                return ResourceManager.GetString("invalidRealEstateIBAN", resourceCulture);
            }
        }
        
        public static string invalidResidentBIC {
            get {
                return ResourceManager.GetString("invalidResidentBIC", resourceCulture);
            }
        }
        
        public static string invalidResidentIBAN {
            get {
                return ResourceManager.GetString("invalidResidentIBAN", resourceCulture);
            }
        }
        
        /// <summary>
        /// Every read goes back to the ResourceManager; a caller that needs the same text
        /// repeatedly can keep the returned string instead of reading the property again.
        /// </summary>
        public static string loadedAdditionalDataFromDatabase {
            get {
                return ResourceManager.GetString("loadedAdditionalDataFromDatabase", resourceCulture);
            }
        }
        
        public static string loadedV2File {
            get {
                return ResourceManager.GetString("loadedV2File", resourceCulture);
            }
        }
        
        public static string loadingAccountBalanceOfResident {
            get {
                return ResourceManager.GetString("loadingAccountBalanceOfResident", resourceCulture);
            }
        }
        
        public static string loadingAccountBalancesOfResidents {
            get {
                return ResourceManager.GetString("loadingAccountBalancesOfResidents", resourceCulture);
            }
        }
        
        public static string loadingAdditionalDataFromDatabase {
            get {
                return ResourceManager.GetString("loadingAdditionalDataFromDatabase", resourceCulture);
            }
        }
        
        public static string loadingInvoiceOfResident {
            get {
                return ResourceManager.GetString("loadingInvoiceOfResident", resourceCulture);
            }
        }
        
        public static string loadingInvoicesOfResidents {
            get {
                return ResourceManager.GetString("loadingInvoicesOfResidents", resourceCulture);
            }
        }
        
        public static string loadingV2File {
            get {
                return ResourceManager.GetString("loadingV2File", resourceCulture);
            }
        }
        
        /// <summary>
        /// The missing… keys run down to missingUltimateDebtorName; like all the others they only
        /// supply text and check no data themselves.
        /// </summary>
        public static string missingCreditor {
            get {
                return ResourceManager.GetString("missingCreditor", resourceCulture);
            }
        }
        
        public static string missingCreditorName {
            get {
                return ResourceManager.GetString("missingCreditorName", resourceCulture);
            }
        }
        
        public static string missingDebtor {
            get {
                return ResourceManager.GetString("missingDebtor", resourceCulture);
            }
        }
        
        public static string missingDebtorName {
            get {
                return ResourceManager.GetString("missingDebtorName", resourceCulture);
            }
        }
        
        public static string missingRealEstate {
            get {
                return ResourceManager.GetString("missingRealEstate", resourceCulture);
            }
        }
        
        public static string missingRealEstateAndLandlord {
            get {
                return ResourceManager.GetString("missingRealEstateAndLandlord", resourceCulture);
            }
        }
        
        public static string missingRealEstateCreditorName {
            get {
                return ResourceManager.GetString("missingRealEstateCreditorName", resourceCulture);
            }
        }
        
        public static string missingRealEstateDebtorName {
            get {
                return ResourceManager.GetString("missingRealEstateDebtorName", resourceCulture);
            }
        }
        
        public static string missingResident {
            get {
                return ResourceManager.GetString("missingResident", resourceCulture);
            }
        }
        
        public static string missingResidentAndDebtor {
            get {
                return ResourceManager.GetString("missingResidentAndDebtor", resourceCulture);
            }
        }
        
        public static string missingResidentBIC {
            get {
                return ResourceManager.GetString("missingResidentBIC", resourceCulture);
            }
        }
        
        public static string missingResidentIBAN {
            get {
                return ResourceManager.GetString("missingResidentIBAN", resourceCulture);
            }
        }
        
        public static string missingUltimateDebtorName {
            get {
                return ResourceManager.GetString("missingUltimateDebtorName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Changing Culture between two reads of this or any other property of this class changes
        /// the language the second read returns, since no earlier result is kept.
        /// </summary>
        public static string parsedXmlDocument {
            get {
                return ResourceManager.GetString("parsedXmlDocument", resourceCulture);
            }
        }
        
        public static string parsingV2FileWithNumberOfEntries {
            get {
                return ResourceManager.GetString("parsingV2FileWithNumberOfEntries", resourceCulture);
            }
        }
        
        public static string parsingXmlDocument {
            get {
                return ResourceManager.GetString("parsingXmlDocument", resourceCulture);
            }
        }
        
        /// <summary>
        /// The savedV2File… and savingV2File keys form separate entries; editing one text never
        /// changes another, even where the names differ by a single suffix.
        /// </summary>
        public static string savedV2File {
            get {
                return ResourceManager.GetString("savedV2File", resourceCulture);
            }
        }
        
        public static string savedV2FileEntries {
            get {
                return ResourceManager.GetString("savedV2FileEntries", resourceCulture);
            }
        }
        
        public static string savedV2FileWithNumberOfRows {
            get {
                return ResourceManager.GetString("savedV2FileWithNumberOfRows", resourceCulture);
            }
        }
        
        /// <summary>
        /// The ToFile and ToStream variants are distinct keys, each needing its own translation in
        /// every culture-specific .resx.
        /// </summary>
        public static string savedXmlToFile {
            get {
                return ResourceManager.GetString("savedXmlToFile", resourceCulture);
            }
        }
        
        public static string savedXmlToStream {
            get {
                return ResourceManager.GetString("savedXmlToStream", resourceCulture);
            }
        }
        
        public static string savingV2File {
            get {
                return ResourceManager.GetString("savingV2File", resourceCulture);
            }
        }
        
        public static string savingXmlToFile {
            get {
                return ResourceManager.GetString("savingXmlToFile", resourceCulture);
            }
        }
        
        public static string savingXmlToStream {
            get {
                return ResourceManager.GetString("savingXmlToStream", resourceCulture);
            }
        }
        
        /// <summary>
        /// The literal must stay spelled exactly as the .resx entry name, since ResourceManager
        /// lookups here use that exact key text.
        /// </summary>
        public static string skippedUpdatingAccountWithNoChanges {
            get {
                return ResourceManager.GetString("skippedUpdatingAccountWithNoChanges", resourceCulture);
            }
        }
        
        public static string skippingOutstandingItem {
            get {
                return ResourceManager.GetString("skippingOutstandingItem", resourceCulture);
            }
        }
        
        /// <summary>
        /// Three successfully… keys, each read separately; none of them is composed from the others
        /// at run time.
        /// </summary>
        public static string successfullyConvertedV2ToXml {
            get {
                return ResourceManager.GetString("successfullyConvertedV2ToXml", resourceCulture);
            }
        }
        
        public static string successfullyConvertedXmlToV2 {
            get {
                return ResourceManager.GetString("successfullyConvertedXmlToV2", resourceCulture);
            }
        }
        
        public static string successfullyCreatedXml {
            get {
                return ResourceManager.GetString("successfullyCreatedXml", resourceCulture);
            }
        }
        
        /// <summary>
        /// updatedMandates and updatingMandates differ in one word of the key, and each resolves
        /// only to its own entry.
        /// </summary>
        public static string updatedMandates {
            get {
                return ResourceManager.GetString("updatedMandates", resourceCulture);
            }
        }
        
        public static string updatingMandates {
            get {
                return ResourceManager.GetString("updatingMandates", resourceCulture);
            }
        }
        
        /// <summary>
        /// Last key in alphabetical order; a null returned here when the entry is absent reaches
        /// the caller unchanged.
        /// </summary>
        public static string warning {
            get {
                return ResourceManager.GetString("warning", resourceCulture);
            }
        }
    }
}
