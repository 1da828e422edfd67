namespace Utilities.Resources.Solnero {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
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
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Utilities.Resources.Solnero.Labels", typeof(Labels).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcensuchvorgänge, die diese stark typisierte Ressourcenklasse verwenden.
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
        
        public static string account {
            get {
                return ResourceManager.GetString("account", resourceCulture);
            }
        }
        
        public static string accountActivities {
            get {
                return ResourceManager.GetString("accountActivities", resourceCulture);
            }
        }
        
        public static string accountActivities_abbr {
            get {
                return ResourceManager.GetString("accountActivities_abbr", resourceCulture);
            }
        }
        
        public static string accountActivity {
            get {
                return ResourceManager.GetString("accountActivity", resourceCulture);
            }
        }
        
        public static string accountActivity_abbr {
            get {
                return ResourceManager.GetString("accountActivity_abbr", resourceCulture);
            }
        }
        
        public static string accountBalance {
            get {
                return ResourceManager.GetString("accountBalance", resourceCulture);
            }
        }
        
        public static string accountBalances {
            get {
                return ResourceManager.GetString("accountBalances", resourceCulture);
            }
        }
        
        public static string accountDesignation {
            get {
                return ResourceManager.GetString("accountDesignation", resourceCulture);
            }
        }
        
        public static string accountDesignation_abbr {
            get {
                return ResourceManager.GetString("accountDesignation_abbr", resourceCulture);
            }
        }
        
        public static string accountingJournal {
            get {
                return ResourceManager.GetString("accountingJournal", resourceCulture);
            }
        }
        
        public static string accountingRecord {
            get {
                return ResourceManager.GetString("accountingRecord", resourceCulture);
            }
        }
        
        public static string accountingRecordNumber {
            get {
                return ResourceManager.GetString("accountingRecordNumber", resourceCulture);
            }
        }
        
        public static string accountingRecordNumber_abbr1 {
            get {
                return ResourceManager.GetString("accountingRecordNumber_abbr1", resourceCulture);
            }
        }
        
        public static string accountingRecordNumber_abbr2 {
            get {
                return ResourceManager.GetString("accountingRecordNumber_abbr2", resourceCulture);
            }
        }
        
        public static string accountingRecordNumbers {
            get {
                return ResourceManager.GetString("accountingRecordNumbers", resourceCulture);
            }
        }
        
        public static string accountingRecords {
            get {
                return ResourceManager.GetString("accountingRecords", resourceCulture);
            }
        }
        
        public static string accountNumber {
            get {
                return ResourceManager.GetString("accountNumber", resourceCulture);
            }
        }
        
        public static string accountNumber_abbr {
            get {
                return ResourceManager.GetString("accountNumber_abbr", resourceCulture);
            }
        }
        
        public static string accounts {
            get {
                return ResourceManager.GetString("accounts", resourceCulture);
            }
        }
        
        public static string accountSheet {
            get {
                return ResourceManager.GetString("accountSheet", resourceCulture);
            }
        }
        
        public static string accountSheets {
            get {
                return ResourceManager.GetString("accountSheets", resourceCulture);
            }
        }
        
        public static string accountType {
            get {
                return ResourceManager.GetString("accountType", resourceCulture);
            }
        }
        
        public static string accountType_abbr {
            get {
                return ResourceManager.GetString("accountType_abbr", resourceCulture);
            }
        }
        
        public static string accountTypes {
            get {
                return ResourceManager.GetString("accountTypes", resourceCulture);
            }
        }
        
        public static string assetAccount {
            get {
                return ResourceManager.GetString("assetAccount", resourceCulture);
            }
        }
        
        public static string assetAccounts {
            get {
                return ResourceManager.GetString("assetAccounts", resourceCulture);
            }
        }
        
        public static string balance {
            get {
                return ResourceManager.GetString("balance", resourceCulture);
            }
        }
        
        public static string balances {
            get {
                return ResourceManager.GetString("balances", resourceCulture);
            }
        }
        
        public static string balanceSheet {
            get {
                return ResourceManager.GetString("balanceSheet", resourceCulture);
            }
        }
        
        public static string balanceSheetAccount {
            get {
                return ResourceManager.GetString("balanceSheetAccount", resourceCulture);
            }
        }
        
        public static string balanceSheetAccounts {
            get {
                return ResourceManager.GetString("balanceSheetAccounts", resourceCulture);
            }
        }
        
        public static string balanceSheets {
            get {
                return ResourceManager.GetString("balanceSheets", resourceCulture);
            }
        }
        
        public static string Beleg {
            get {
                return ResourceManager.GetString("Beleg", resourceCulture);
            }
        }
        
        public static string booking {
            get {
                return ResourceManager.GetString("booking", resourceCulture);
            }
        }
        
        public static string booking_noun {
            get {
                return ResourceManager.GetString("booking_noun", resourceCulture);
            }
        }
        
        public static string bookingText {
            get {
                return ResourceManager.GetString("bookingText", resourceCulture);
            }
        }
        
        public static string bookingTextId {
            get {
                return ResourceManager.GetString("bookingTextId", resourceCulture);
            }
        }
        
        public static string bookingTextIds {
            get {
                return ResourceManager.GetString("bookingTextIds", resourceCulture);
            }
        }
        
        public static string bookingTexts {
            get {
                return ResourceManager.GetString("bookingTexts", resourceCulture);
            }
        }
        
        public static string bookingVoucher {
            get {
                return ResourceManager.GetString("bookingVoucher", resourceCulture);
            }
        }
        
        public static string bookingVouchers {
            get {
                return ResourceManager.GetString("bookingVouchers", resourceCulture);
            }
        }
        
        public static string cashDiscount {
            get {
                return ResourceManager.GetString("cashDiscount", resourceCulture);
            }
        }
        
        public static string clearOutstandingItems {
            get {
                return ResourceManager.GetString("clearOutstandingItems", resourceCulture);
            }
        }
        
        public static string clearOutstandingItemsAutomatically {
            get {
                return ResourceManager.GetString("clearOutstandingItemsAutomatically", resourceCulture);
            }
        }
        
        public static string clearOutstandingItemsManually {
            get {
                return ResourceManager.GetString("clearOutstandingItemsManually", resourceCulture);
            }
        }
        
        public static string closeSolnero {
            get {
                return ResourceManager.GetString("closeSolnero", resourceCulture);
            }
        }
        
        public static string contraAccount {
            get {
                return ResourceManager.GetString("contraAccount", resourceCulture);
            }
        }
        
        public static string contraAccounts {
            get {
                return ResourceManager.GetString("contraAccounts", resourceCulture);
            }
        }
        
        public static string costCenter {
            get {
                return ResourceManager.GetString("costCenter", resourceCulture);
            }
        }
        
        public static string costCenters {
            get {
                return ResourceManager.GetString("costCenters", resourceCulture);
            }
        }
        
        public static string credit {
            get {
                return ResourceManager.GetString("credit", resourceCulture);
            }
        }
        
        public static string credit_shorthand {
            get {
                return ResourceManager.GetString("credit_shorthand", resourceCulture);
            }
        }
        
        public static string creditor {
            get {
                return ResourceManager.GetString("creditor", resourceCulture);
            }
        }
        
        public static string creditorAccount {
            get {
                return ResourceManager.GetString("creditorAccount", resourceCulture);
            }
        }
        
        public static string creditorAccounts {
            get {
                return ResourceManager.GetString("creditorAccounts", resourceCulture);
            }
        }
        
        public static string creditorId {
            get {
                return ResourceManager.GetString("creditorId", resourceCulture);
            }
        }
        
        public static string creditors {
            get {
                return ResourceManager.GetString("creditors", resourceCulture);
            }
        }
        
        public static string creditorsList {
            get {
                return ResourceManager.GetString("creditorsList", resourceCulture);
            }
        }
        
        public static string credits {
            get {
                return ResourceManager.GetString("credits", resourceCulture);
            }
        }
        
        public static string debit {
            get {
                return ResourceManager.GetString("debit", resourceCulture);
            }
        }
        
        public static string debit_shorthand {
            get {
                return ResourceManager.GetString("debit_shorthand", resourceCulture);
            }
        }
        
        public static string debits {
            get {
                return ResourceManager.GetString("debits", resourceCulture);
            }
        }
        
        public static string debtor {
            get {
                return ResourceManager.GetString("debtor", resourceCulture);
            }
        }
        
        public static string debtorAccount {
            get {
                return ResourceManager.GetString("debtorAccount", resourceCulture);
            }
        }
        
        public static string debtorAccounts {
            get {
                return ResourceManager.GetString("debtorAccounts", resourceCulture);
            }
        }
        
        public static string debtors {
            get {
                return ResourceManager.GetString("debtors", resourceCulture);
            }
        }
        
        public static string debtorsList {
            get {
                return ResourceManager.GetString("debtorsList", resourceCulture);
            }
        }
        
        public static string defaultContraAccount {
            get {
                return ResourceManager.GetString("defaultContraAccount", resourceCulture);
            }
        }
        
        public static string deleteAccount {
            get {
                return ResourceManager.GetString("deleteAccount", resourceCulture);
            }
        }
        
        public static string deleteAccounts {
            get {
                return ResourceManager.GetString("deleteAccounts", resourceCulture);
            }
        }
        
        public static string dueDate {
            get {
                return ResourceManager.GetString("dueDate", resourceCulture);
            }
        }
        
        public static string dueOn {
            get {
                return ResourceManager.GetString("dueOn", resourceCulture);
            }
        }
        
        public static string dunning {
            get {
                return ResourceManager.GetString("dunning", resourceCulture);
            }
        }
        
        public static string dunningBasedOnAccountSheet {
            get {
                return ResourceManager.GetString("dunningBasedOnAccountSheet", resourceCulture);
            }
        }
        
        public static string dunningBasedOnOutstandingItems {
            get {
                return ResourceManager.GetString("dunningBasedOnOutstandingItems", resourceCulture);
            }
        }
        
        public static string dunningBlock {
            get {
                return ResourceManager.GetString("dunningBlock", resourceCulture);
            }
        }
        
        public static string dunningCharge {
            get {
                return ResourceManager.GetString("dunningCharge", resourceCulture);
            }
        }
        
        public static string dunningChargeAndInterest {
            get {
                return ResourceManager.GetString("dunningChargeAndInterest", resourceCulture);
            }
        }
        
        public static string dunningChargeAndInterest_abbr {
            get {
                return ResourceManager.GetString("dunningChargeAndInterest_abbr", resourceCulture);
            }
        }
        
        public static string dunningInterest {
            get {
                return ResourceManager.GetString("dunningInterest", resourceCulture);
            }
        }
        
        public static string dunningLevel {
            get {
                return ResourceManager.GetString("dunningLevel", resourceCulture);
            }
        }
        
        public static string dunningList {
            get {
                return ResourceManager.GetString("dunningList", resourceCulture);
            }
        }
        
        public static string dunningLists {
            get {
                return ResourceManager.GetString("dunningLists", resourceCulture);
            }
        }
        
        public static string dunnings {
            get {
                return ResourceManager.GetString("dunnings", resourceCulture);
            }
        }
        
        public static string dunningText {
            get {
                return ResourceManager.GetString("dunningText", resourceCulture);
            }
        }
        
        public static string dunningTexts {
            get {
                return ResourceManager.GetString("dunningTexts", resourceCulture);
            }
        }
        
        public static string editAccount {
            get {
                return ResourceManager.GetString("editAccount", resourceCulture);
            }
        }
        
        public static string editOutstandingItems {
            get {
                return ResourceManager.GetString("editOutstandingItems", resourceCulture);
            }
        }
        
        public static string editOutstandingItemsOfCreditors {
            get {
                return ResourceManager.GetString("editOutstandingItemsOfCreditors", resourceCulture);
            }
        }
        
        public static string editOutstandingItemsOfDebtors {
            get {
                return ResourceManager.GetString("editOutstandingItemsOfDebtors", resourceCulture);
            }
        }
        
        public static string expenseAccount {
            get {
                return ResourceManager.GetString("expenseAccount", resourceCulture);
            }
        }
        
        public static string expenseAccounts {
            get {
                return ResourceManager.GetString("expenseAccounts", resourceCulture);
            }
        }
        
        public static string finalBalance {
            get {
                return ResourceManager.GetString("finalBalance", resourceCulture);
            }
        }
        
        public static string findAccount {
            get {
                return ResourceManager.GetString("findAccount", resourceCulture);
            }
        }
        
        public static string fiscalMonth {
            get {
                return ResourceManager.GetString("fiscalMonth", resourceCulture);
            }
        }
        
        public static string fiscalMonths {
            get {
                return ResourceManager.GetString("fiscalMonths", resourceCulture);
            }
        }
        
        public static string fiscalYear {
            get {
                return ResourceManager.GetString("fiscalYear", resourceCulture);
            }
        }
        
        public static string fiscalYears {
            get {
                return ResourceManager.GetString("fiscalYears", resourceCulture);
            }
        }
        
        public static string fmtValueAddedTaxSum {
            get {
                return ResourceManager.GetString("fmtValueAddedTaxSum", resourceCulture);
            }
        }
        
        public static string gross {
            get {
                return ResourceManager.GetString("gross", resourceCulture);
            }
        }
        
        public static string grossAmount {
            get {
                return ResourceManager.GetString("grossAmount", resourceCulture);
            }
        }
        
        public static string grossSum {
            get {
                return ResourceManager.GetString("grossSum", resourceCulture);
            }
        }
        
        public static string grossTotalSum {
            get {
                return ResourceManager.GetString("grossTotalSum", resourceCulture);
            }
        }
        
        public static string HeadingTextLeft {
            get {
                return ResourceManager.GetString("HeadingTextLeft", resourceCulture);
            }
        }
        
        public static string HeadingTextRight {
            get {
                return ResourceManager.GetString("HeadingTextRight", resourceCulture);
            }
        }
        
        public static string initialAccountAssignment {
            get {
                return ResourceManager.GetString("initialAccountAssignment", resourceCulture);
            }
        }
        
        public static string initialAccountAssignments {
            get {
                return ResourceManager.GetString("initialAccountAssignments", resourceCulture);
            }
        }
        
        public static string initialBalance {
            get {
                return ResourceManager.GetString("initialBalance", resourceCulture);
            }
        }
        
        public static string internalDravotixId {
            get {
                return ResourceManager.GetString("internalDravotixId", resourceCulture);
            }
        }
        
        public static string ledgerAccount {
            get {
                return ResourceManager.GetString("ledgerAccount", resourceCulture);
            }
        }
        
        public static string ledgerAccountKind {
            get {
                return ResourceManager.GetString("ledgerAccountKind", resourceCulture);
            }
        }
        
        public static string ledgerAccountKinds {
            get {
                return ResourceManager.GetString("ledgerAccountKinds", resourceCulture);
            }
        }
        
        public static string ledgerAccounts {
            get {
                return ResourceManager.GetString("ledgerAccounts", resourceCulture);
            }
        }
        
        public static string ledgerSheet {
            get {
                return ResourceManager.GetString("ledgerSheet", resourceCulture);
            }
        }
        
        public static string ledgerSheets {
            get {
                return ResourceManager.GetString("ledgerSheets", resourceCulture);
            }
        }
        
        public static string mandateId {
            get {
                return ResourceManager.GetString("mandateId", resourceCulture);
            }
        }
        
        public static string mandateSequenceType {
            get {
                return ResourceManager.GetString("mandateSequenceType", resourceCulture);
            }
        }
        
        public static string mandateSequenceType_abbr {
            get {
                return ResourceManager.GetString("mandateSequenceType_abbr", resourceCulture);
            }
        }
        
        public static string mandateSignatureDate {
            get {
                return ResourceManager.GetString("mandateSignatureDate", resourceCulture);
            }
        }
        
        public static string mandateValues {
            get {
                return ResourceManager.GetString("mandateValues", resourceCulture);
            }
        }
        
        public static string memoAccount {
            get {
                return ResourceManager.GetString("memoAccount", resourceCulture);
            }
        }
        
        public static string memoAccounts {
            get {
                return ResourceManager.GetString("memoAccounts", resourceCulture);
            }
        }
        
        public static string net {
            get {
                return ResourceManager.GetString("net", resourceCulture);
            }
        }
        
        public static string netAmount {
            get {
                return ResourceManager.GetString("netAmount", resourceCulture);
            }
        }
        
        public static string netSum {
            get {
                return ResourceManager.GetString("netSum", resourceCulture);
            }
        }
        
        public static string netTotalSum {
            get {
                return ResourceManager.GetString("netTotalSum", resourceCulture);
            }
        }
        
        public static string nominalAccount {
            get {
                return ResourceManager.GetString("nominalAccount", resourceCulture);
            }
        }
        
        public static string nominalAccounts {
            get {
                return ResourceManager.GetString("nominalAccounts", resourceCulture);
            }
        }
        
        public static string openBalanceSheet {
            get {
                return ResourceManager.GetString("openBalanceSheet", resourceCulture);
            }
        }
        
        public static string openLedgerSheet {
            get {
                return ResourceManager.GetString("openLedgerSheet", resourceCulture);
            }
        }
        
        public static string outstandingItem {
            get {
                return ResourceManager.GetString("outstandingItem", resourceCulture);
            }
        }
        
        public static string outstandingItem_abbr {
            get {
                return ResourceManager.GetString("outstandingItem_abbr", resourceCulture);
            }
        }
        
        public static string outstandingItems {
            get {
                return ResourceManager.GetString("outstandingItems", resourceCulture);
            }
        }
        
        public static string outstandingItems_abbr {
            get {
                return ResourceManager.GetString("outstandingItems_abbr", resourceCulture);
            }
        }
        
        public static string outstandingItemsSheet {
            get {
                return ResourceManager.GetString("outstandingItemsSheet", resourceCulture);
            }
        }
        
        public static string outstandingItemsSheet_abbr {
            get {
                return ResourceManager.GetString("outstandingItemsSheet_abbr", resourceCulture);
            }
        }
        
        public static string payment {
            get {
                return ResourceManager.GetString("payment", resourceCulture);
            }
        }
        
        public static string paymentOnAccount {
            get {
                return ResourceManager.GetString("paymentOnAccount", resourceCulture);
            }
        }
        
        public static string paymentReminder {
            get {
                return ResourceManager.GetString("paymentReminder", resourceCulture);
            }
        }
        
        public static string paymentReminders {
            get {
                return ResourceManager.GetString("paymentReminders", resourceCulture);
            }
        }
        
        public static string payments {
            get {
                return ResourceManager.GetString("payments", resourceCulture);
            }
        }
        
        public static string paymentsOnAccount {
            get {
                return ResourceManager.GetString("paymentsOnAccount", resourceCulture);
            }
        }
        
        public static string personalAccount {
            get {
                return ResourceManager.GetString("personalAccount", resourceCulture);
            }
        }
        
        public static string personalAccounts {
            get {
                return ResourceManager.GetString("personalAccounts", resourceCulture);
            }
        }
        
        public static string printBalanceSheet {
            get {
                return ResourceManager.GetString("printBalanceSheet", resourceCulture);
            }
        }
        
        public static string printDunning {
            get {
                return ResourceManager.GetString("printDunning", resourceCulture);
            }
        }
        
        public static string printOutstandingItemsSheet {
            get {
                return ResourceManager.GetString("printOutstandingItemsSheet", resourceCulture);
            }
        }
        
        public static string promptPaymentDiscount {
            get {
                return ResourceManager.GetString("promptPaymentDiscount", resourceCulture);
            }
        }
        
        public static string promptPaymentDiscountDeadline {
            get {
                return ResourceManager.GetString("promptPaymentDiscountDeadline", resourceCulture);
            }
        }
        
        public static string promptPaymentDiscounts {
            get {
                return ResourceManager.GetString("promptPaymentDiscounts", resourceCulture);
            }
        }
        
        public static string realAccount {
            get {
                return ResourceManager.GetString("realAccount", resourceCulture);
            }
        }
        
        public static string realAccounts {
            get {
                return ResourceManager.GetString("realAccounts", resourceCulture);
            }
        }
        
        public static string revenueAccount {
            get {
                return ResourceManager.GetString("revenueAccount", resourceCulture);
            }
        }
        
        public static string revenueAccounts {
            get {
                return ResourceManager.GetString("revenueAccounts", resourceCulture);
            }
        }
        
        public static string runningBalanceTotal {
            get {
                return ResourceManager.GetString("runningBalanceTotal", resourceCulture);
            }
        }
        
        public static string showAccountActivities {
            get {
                return ResourceManager.GetString("showAccountActivities", resourceCulture);
            }
        }
        
        public static string showAccountActivities_abbr {
            get {
                return ResourceManager.GetString("showAccountActivities_abbr", resourceCulture);
            }
        }
        
        public static string showInitialBalance {
            get {
                return ResourceManager.GetString("showInitialBalance", resourceCulture);
            }
        }
        
        public static string summaryRealEstate {
            get {
                return ResourceManager.GetString("summaryRealEstate", resourceCulture);
            }
        }
        
        public static string summaryRealEstates {
            get {
                return ResourceManager.GetString("summaryRealEstates", resourceCulture);
            }
        }
        
        public static string taxAmount {
            get {
                return ResourceManager.GetString("taxAmount", resourceCulture);
            }
        }
        
        public static string taxAmounts {
            get {
                return ResourceManager.GetString("taxAmounts", resourceCulture);
            }
        }
        
        public static string taxRate {
            get {
                return ResourceManager.GetString("taxRate", resourceCulture);
            }
        }
        
        public static string taxRates {
            get {
                return ResourceManager.GetString("taxRates", resourceCulture);
            }
        }
        
        public static string valueAddedTax {
            get {
                return ResourceManager.GetString("valueAddedTax", resourceCulture);
            }
        }
        
        public static string valueAddedTax_abbr {
            get {
                return ResourceManager.GetString("valueAddedTax_abbr", resourceCulture);
            }
        }
        
        public static string valueAddedTaxIdentification {
            get {
                return ResourceManager.GetString("valueAddedTaxIdentification", resourceCulture);
            }
        }
        
        public static string valueAddedTaxIdentification_abbr {
            get {
                return ResourceManager.GetString("valueAddedTaxIdentification_abbr", resourceCulture);
            }
        }
        
        public static string valueAddedTaxIdentificationNumber {
            get {
                return ResourceManager.GetString("valueAddedTaxIdentificationNumber", resourceCulture);
            }
        }
        
        public static string valueAddedTaxIdentificationNumber_abbr {
            get {
                return ResourceManager.GetString("valueAddedTaxIdentificationNumber_abbr", resourceCulture);
            }
        }
        
        public static string valueAddedTaxRate {
            get {
                return ResourceManager.GetString("valueAddedTaxRate", resourceCulture);
            }
        }
        
        public static string valueAddedTaxRate_abbr {
            get {
                return ResourceManager.GetString("valueAddedTaxRate_abbr", resourceCulture);
            }
        }
        
        public static string valueAddedTaxSum {
            get {
                return ResourceManager.GetString("valueAddedTaxSum", resourceCulture);
            }
        }
        
        public static string valueAddedTaxSum_abbr {
            get {
                return ResourceManager.GetString("valueAddedTaxSum_abbr", resourceCulture);
            }
        }
        
        public static string valueAddedTaxTotalSum {
            get {
                return ResourceManager.GetString("valueAddedTaxTotalSum", resourceCulture);
            }
        }
        
        public static string valueAddedTaxTotalSum_abbr {
            get {
                return ResourceManager.GetString("valueAddedTaxTotalSum_abbr", resourceCulture);
            }
        }
        
        public static string voucher {
            get {
                return ResourceManager.GetString("voucher", resourceCulture);
            }
        }
        
        public static string voucherDate {
            get {
                return ResourceManager.GetString("voucherDate", resourceCulture);
            }
        }
        
        public static string voucherDate_abbr {
            get {
                return ResourceManager.GetString("voucherDate_abbr", resourceCulture);
            }
        }
        
        public static string voucherNumber {
            get {
                return ResourceManager.GetString("voucherNumber", resourceCulture);
            }
        }
        
        public static string voucherNumber_abbr {
            get {
                return ResourceManager.GetString("voucherNumber_abbr", resourceCulture);
            }
        }
        
        public static string voucherNumbers {
            get {
                return ResourceManager.GetString("voucherNumbers", resourceCulture);
            }
        }
        
        public static string vouchers {
            get {
                return ResourceManager.GetString("vouchers", resourceCulture);
            }
        }
        
        public static string voucherType {
            get {
                return ResourceManager.GetString("voucherType", resourceCulture);
            }
        }
        
        public static string voucherType_abbr {
            get {
                return ResourceManager.GetString("voucherType_abbr", resourceCulture);
            }
        }
        
        public static string voucherTypeAndNumber {
            get {
                return ResourceManager.GetString("voucherTypeAndNumber", resourceCulture);
            }
        }
        
        public static string voucherTypes {
            get {
                return ResourceManager.GetString("voucherTypes", resourceCulture);
            }
        }
    }
}
