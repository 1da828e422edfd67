namespace Utilities.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Labels {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Labels() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Utilities.Resources.Labels", typeof(Labels).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string accessLevelDualControl {
            get {
                return ResourceManager.GetString("accessLevelDualControl", resourceCulture);
            }
        }

        public static string accessLevelNone {
            get {
                return ResourceManager.GetString("accessLevelNone", resourceCulture);
            }
        }

        public static string accessLevelRead {
            get {
                return ResourceManager.GetString("accessLevelRead", resourceCulture);
            }
        }

        public static string accessLevelWrite {
            get {
                return ResourceManager.GetString("accessLevelWrite", resourceCulture);
            }
        }

        public static string active {
            get {
                return ResourceManager.GetString("active", resourceCulture);
            }
        }

        public static string add {
            get {
                return ResourceManager.GetString("add", resourceCulture);
            }
        }

        public static string addRow {
            get {
                return ResourceManager.GetString("addRow", resourceCulture);
            }
        }

        public static string advancePayment {
            get {
                return ResourceManager.GetString("advancePayment", resourceCulture);
            }
        }

        public static string advancePayments {
            get {
                return ResourceManager.GetString("advancePayments", resourceCulture);
            }
        }

        public static string amount {
            get {
                return ResourceManager.GetString("amount", resourceCulture);
            }
        }

        public static string amounts {
            get {
                return ResourceManager.GetString("amounts", resourceCulture);
            }
        }

        public static string applyFilter {
            get {
                return ResourceManager.GetString("applyFilter", resourceCulture);
            }
        }

        public static string attachment {
            get {
                return ResourceManager.GetString("attachment", resourceCulture);
            }
        }

        public static string attachments {
            get {
                return ResourceManager.GetString("attachments", resourceCulture);
            }
        }

        public static string average {
            get {
                return ResourceManager.GetString("average", resourceCulture);
            }
        }

        public static string bank {
            get {
                return ResourceManager.GetString("bank", resourceCulture);
            }
        }

        public static string bankAccountNumber {
            get {
                return ResourceManager.GetString("bankAccountNumber", resourceCulture);
            }
        }

        public static string bankDetails {
            get {
                return ResourceManager.GetString("bankDetails", resourceCulture);
            }
        }

        public static string bankRoutingNumber {
            get {
                return ResourceManager.GetString("bankRoutingNumber", resourceCulture);
            }
        }

        public static string bankRoutingNumber_abbr {
            get {
                return ResourceManager.GetString("bankRoutingNumber_abbr", resourceCulture);
            }
        }

        public static string banks {
            get {
                return ResourceManager.GetString("banks", resourceCulture);
            }
        }

        public static string BIC {
            get {
                return ResourceManager.GetString("BIC", resourceCulture);
            }
        }

        public static string ButtonLinkedFiles {
            get {
                return ResourceManager.GetString("ButtonLinkedFiles", resourceCulture);
            }
        }

        public static string cadastralMunicipalities {
            get {
                return ResourceManager.GetString("cadastralMunicipalities", resourceCulture);
            }
        }

        public static string cadastralMunicipality {
            get {
                return ResourceManager.GetString("cadastralMunicipality", resourceCulture);
            }
        }

        public static string cancel {
            get {
                return ResourceManager.GetString("cancel", resourceCulture);
            }
        }

        public static string cancellation {
            get {
                return ResourceManager.GetString("cancellation", resourceCulture);
            }
        }

        public static string cancelled {
            get {
                return ResourceManager.GetString("cancelled", resourceCulture);
            }
        }

        public static string changePassword {
            get {
                return ResourceManager.GetString("changePassword", resourceCulture);
            }
        }

        public static string close {
            get {
                return ResourceManager.GetString("close", resourceCulture);
            }
        }

        public static string color {
            get {
                return ResourceManager.GetString("color", resourceCulture);
            }
        }

        public static string colors {
            get {
                return ResourceManager.GetString("colors", resourceCulture);
            }
        }

        public static string column {
            get {
                return ResourceManager.GetString("column", resourceCulture);
            }
        }

        public static string columns {
            get {
                return ResourceManager.GetString("columns", resourceCulture);
            }
        }

        public static string companies {
            get {
                return ResourceManager.GetString("companies", resourceCulture);
            }
        }

        public static string company {
            get {
                return ResourceManager.GetString("company", resourceCulture);
            }
        }

        public static string companyRegistryNumber {
            get {
                return ResourceManager.GetString("companyRegistryNumber", resourceCulture);
            }
        }

        public static string companyRegistryNumbers {
            get {
                return ResourceManager.GetString("companyRegistryNumbers", resourceCulture);
            }
        }

        public static string condition {
            get {
                return ResourceManager.GetString("condition", resourceCulture);
            }
        }

        public static string conditions {
            get {
                return ResourceManager.GetString("conditions", resourceCulture);
            }
        }

        public static string contact {
            get {
                return ResourceManager.GetString("contact", resourceCulture);
            }
        }

        public static string contactDetails {
            get {
                return ResourceManager.GetString("contactDetails", resourceCulture);
            }
        }

        public static string contactKind {
            get {
                return ResourceManager.GetString("contactKind", resourceCulture);
            }
        }

        public static string contactKind_abbr {
            get {
                return ResourceManager.GetString("contactKind_abbr", resourceCulture);
            }
        }

        public static string contactPerson {
            get {
                return ResourceManager.GetString("contactPerson", resourceCulture);
            }
        }

        public static string contactPersons {
            get {
                return ResourceManager.GetString("contactPersons", resourceCulture);
            }
        }

        public static string contacts {
            get {
                return ResourceManager.GetString("contacts", resourceCulture);
            }
        }

        public static string contactViewSourceCompany {
            get {
                return ResourceManager.GetString("contactViewSourceCompany", resourceCulture);
            }
        }

        public static string contactViewSourceContact {
            get {
                return ResourceManager.GetString("contactViewSourceContact", resourceCulture);
            }
        }

        public static string contactViewSourceCreditor {
            get {
                return ResourceManager.GetString("contactViewSourceCreditor", resourceCulture);
            }
        }

        public static string contactViewSourceDebtor {
            get {
                return ResourceManager.GetString("contactViewSourceDebtor", resourceCulture);
            }
        }

        public static string contactViewSourceEmployee {
            get {
                return ResourceManager.GetString("contactViewSourceEmployee", resourceCulture);
            }
        }

        public static string contactViewSourceLandlord {
            get {
                return ResourceManager.GetString("contactViewSourceLandlord", resourceCulture);
            }
        }

        public static string contactViewSourcePersonalContact {
            get {
                return ResourceManager.GetString("contactViewSourcePersonalContact", resourceCulture);
            }
        }

        public static string contactViewSourcePersonalContact_abbr {
            get {
                return ResourceManager.GetString("contactViewSourcePersonalContact_abbr", resourceCulture);
            }
        }

        public static string contactViewSourceRealEstate {
            get {
                return ResourceManager.GetString("contactViewSourceRealEstate", resourceCulture);
            }
        }

        public static string contactViewSourceResident {
            get {
                return ResourceManager.GetString("contactViewSourceResident", resourceCulture);
            }
        }

        public static string contains {
            get {
                return ResourceManager.GetString("contains", resourceCulture);
            }
        }

        public static string count {
            get {
                return ResourceManager.GetString("count", resourceCulture);
            }
        }

        public static string count_abbr {
            get {
                return ResourceManager.GetString("count_abbr", resourceCulture);
            }
        }

        public static string create {
            get {
                return ResourceManager.GetString("create", resourceCulture);
            }
        }

        public static string create_fmt {
            get {
                return ResourceManager.GetString("create_fmt", resourceCulture);
            }
        }

        public static string createAndOpen {
            get {
                return ResourceManager.GetString("createAndOpen", resourceCulture);
            }
        }

        public static string createAndOpen_fmt {
            get {
                return ResourceManager.GetString("createAndOpen_fmt", resourceCulture);
            }
        }

        public static string createAndOpenDocument {
            get {
                return ResourceManager.GetString("createAndOpenDocument", resourceCulture);
            }
        }

        public static string createDocument {
            get {
                return ResourceManager.GetString("createDocument", resourceCulture);
            }
        }

        public static string creationDate {
            get {
                return ResourceManager.GetString("creationDate", resourceCulture);
            }
        }

        public static string cubicMeter {
            get {
                return ResourceManager.GetString("cubicMeter", resourceCulture);
            }
        }

        public static string cubicMeters {
            get {
                return ResourceManager.GetString("cubicMeters", resourceCulture);
            }
        }

        public static string cubicMetersSymbol {
            get {
                return ResourceManager.GetString("cubicMetersSymbol", resourceCulture);
            }
        }

        public static string currencyCode_Default {
            get {
                return ResourceManager.GetString("currencyCode_Default", resourceCulture);
            }
        }

        public static string currencyCode_EUR {
            get {
                return ResourceManager.GetString("currencyCode_EUR", resourceCulture);
            }
        }

        public static string currencyCode_USD {
            get {
                return ResourceManager.GetString("currencyCode_USD", resourceCulture);
            }
        }

        public static string currencySymbol_Default {
            get {
                return ResourceManager.GetString("currencySymbol_Default", resourceCulture);
            }
        }

        public static string currencySymbol_EUR {
            get {
                return ResourceManager.GetString("currencySymbol_EUR", resourceCulture);
            }
        }

        public static string currencySymbol_USD {
            get {
                return ResourceManager.GetString("currencySymbol_USD", resourceCulture);
            }
        }

        public static string database {
            get {
                return ResourceManager.GetString("database", resourceCulture);
            }
        }

        public static string dataHandlingRegister {
            get {
                return ResourceManager.GetString("dataHandlingRegister", resourceCulture);
            }
        }

        public static string dataHandlingRegister_abbr {
            get {
                return ResourceManager.GetString("dataHandlingRegister_abbr", resourceCulture);
            }
        }

        public static string dataHandlingRegisterNumber {
            get {
                return ResourceManager.GetString("dataHandlingRegisterNumber", resourceCulture);
            }
        }

        public static string dataHandlingRegisterNumber_abbr {
            get {
                return ResourceManager.GetString("dataHandlingRegisterNumber_abbr", resourceCulture);
            }
        }

        public static string dataProcessingRegistrationNumber {
            get {
                return ResourceManager.GetString("dataProcessingRegistrationNumber", resourceCulture);
            }
        }

        public static string dataProcessingRegistrationNumbers {
            get {
                return ResourceManager.GetString("dataProcessingRegistrationNumbers", resourceCulture);
            }
        }

        public static string date {
            get {
                return ResourceManager.GetString("date", resourceCulture);
            }
        }

        public static string dateDayBeforeYesterday {
            get {
                return ResourceManager.GetString("dateDayBeforeYesterday", resourceCulture);
            }
        }

        public static string dateDurationLastMonth {
            get {
                return ResourceManager.GetString("dateDurationLastMonth", resourceCulture);
            }
        }

        public static string dateDurationLastWeek {
            get {
                return ResourceManager.GetString("dateDurationLastWeek", resourceCulture);
            }
        }

        public static string dateDurationLastYear {
            get {
                return ResourceManager.GetString("dateDurationLastYear", resourceCulture);
            }
        }

        public static string dateDurationThisMonth {
            get {
                return ResourceManager.GetString("dateDurationThisMonth", resourceCulture);
            }
        }

        public static string dateDurationThisWeek {
            get {
                return ResourceManager.GetString("dateDurationThisWeek", resourceCulture);
            }
        }

        public static string dateDurationThisYear {
            get {
                return ResourceManager.GetString("dateDurationThisYear", resourceCulture);
            }
        }

        public static string dateToday {
            get {
                return ResourceManager.GetString("dateToday", resourceCulture);
            }
        }

        public static string dateTomorrow {
            get {
                return ResourceManager.GetString("dateTomorrow", resourceCulture);
            }
        }

        public static string dateUntilEndOfTheMonth {
            get {
                return ResourceManager.GetString("dateUntilEndOfTheMonth", resourceCulture);
            }
        }

        public static string dateUntilEndOfTheWeek {
            get {
                return ResourceManager.GetString("dateUntilEndOfTheWeek", resourceCulture);
            }
        }

        public static string dateUntilEndOfTheYear {
            get {
                return ResourceManager.GetString("dateUntilEndOfTheYear", resourceCulture);
            }
        }

        public static string dateUntilToday {
            get {
                return ResourceManager.GetString("dateUntilToday", resourceCulture);
            }
        }

        public static string dateUntilTomorrow {
            get {
                return ResourceManager.GetString("dateUntilTomorrow", resourceCulture);
            }
        }

        public static string dateYesterday {
            get {
                return ResourceManager.GetString("dateYesterday", resourceCulture);
            }
        }

        public static string day {
            get {
                return ResourceManager.GetString("day", resourceCulture);
            }
        }

        public static string days {
            get {
                return ResourceManager.GetString("days", resourceCulture);
            }
        }

        public static string delete {
            get {
                return ResourceManager.GetString("delete", resourceCulture);
            }
        }

        public static string deleteRow {
            get {
                return ResourceManager.GetString("deleteRow", resourceCulture);
            }
        }

        public static string deleteSelectedRow {
            get {
                return ResourceManager.GetString("deleteSelectedRow", resourceCulture);
            }
        }

        public static string description {
            get {
                return ResourceManager.GetString("description", resourceCulture);
            }
        }

        public static string descriptions {
            get {
                return ResourceManager.GetString("descriptions", resourceCulture);
            }
        }

        public static string designation {
            get {
                return ResourceManager.GetString("designation", resourceCulture);
            }
        }

        public static string designations {
            get {
                return ResourceManager.GetString("designations", resourceCulture);
            }
        }

        public static string directories {
            get {
                return ResourceManager.GetString("directories", resourceCulture);
            }
        }

        public static string directory {
            get {
                return ResourceManager.GetString("directory", resourceCulture);
            }
        }

        public static string disconnectedFromDatabase {
            get {
                return ResourceManager.GetString("disconnectedFromDatabase", resourceCulture);
            }
        }

        public static string displayName {
            get {
                return ResourceManager.GetString("displayName", resourceCulture);
            }
        }

        public static string displayNames {
            get {
                return ResourceManager.GetString("displayNames", resourceCulture);
            }
        }

        public static string document {
            get {
                return ResourceManager.GetString("document", resourceCulture);
            }
        }

        public static string documents {
            get {
                return ResourceManager.GetString("documents", resourceCulture);
            }
        }

        public static string durationFrom {
            get {
                return ResourceManager.GetString("durationFrom", resourceCulture);
            }
        }

        public static string durationTo {
            get {
                return ResourceManager.GetString("durationTo", resourceCulture);
            }
        }

        public static string edit {
            get {
                return ResourceManager.GetString("edit", resourceCulture);
            }
        }

        public static string editRow {
            get {
                return ResourceManager.GetString("editRow", resourceCulture);
            }
        }

        public static string editSelectedRow {
            get {
                return ResourceManager.GetString("editSelectedRow", resourceCulture);
            }
        }

        public static string email {
            get {
                return ResourceManager.GetString("email", resourceCulture);
            }
        }

        public static string emailAddress {
            get {
                return ResourceManager.GetString("emailAddress", resourceCulture);
            }
        }

        public static string emailAddresses {
            get {
                return ResourceManager.GetString("emailAddresses", resourceCulture);
            }
        }

        public static string emails {
            get {
                return ResourceManager.GetString("emails", resourceCulture);
            }
        }

        public static string error {
            get {
                return ResourceManager.GetString("error", resourceCulture);
            }
        }

        public static string errorMessage {
            get {
                return ResourceManager.GetString("errorMessage", resourceCulture);
            }
        }

        public static string errorMessages {
            get {
                return ResourceManager.GetString("errorMessages", resourceCulture);
            }
        }

        public static string errors {
            get {
                return ResourceManager.GetString("errors", resourceCulture);
            }
        }

        public static string execute {
            get {
                return ResourceManager.GetString("execute", resourceCulture);
            }
        }

        public static string executionDate {
            get {
                return ResourceManager.GetString("executionDate", resourceCulture);
            }
        }

        public static string exitProgram {
            get {
                return ResourceManager.GetString("exitProgram", resourceCulture);
            }
        }

        public static string externalReference {
            get {
                return ResourceManager.GetString("externalReference", resourceCulture);
            }
        }

        public static string fax {
            get {
                return ResourceManager.GetString("fax", resourceCulture);
            }
        }

        public static string faxes {
            get {
                return ResourceManager.GetString("faxes", resourceCulture);
            }
        }

        public static string faxNumber {
            get {
                return ResourceManager.GetString("faxNumber", resourceCulture);
            }
        }

        public static string faxNumbers {
            get {
                return ResourceManager.GetString("faxNumbers", resourceCulture);
            }
        }

        public static string file {
            get {
                return ResourceManager.GetString("file", resourceCulture);
            }
        }

        public static string files {
            get {
                return ResourceManager.GetString("files", resourceCulture);
            }
        }

        public static string find {
            get {
                return ResourceManager.GetString("find", resourceCulture);
            }
        }

        public static string firstName {
            get {
                return ResourceManager.GetString("firstName", resourceCulture);
            }
        }

        public static string fmtRangeBetween {
            get {
                return ResourceManager.GetString("fmtRangeBetween", resourceCulture);
            }
        }

        public static string fmtRangeEndsWith {
            get {
                return ResourceManager.GetString("fmtRangeEndsWith", resourceCulture);
            }
        }

        public static string fmtRangeIsBetween {
            get {
                return ResourceManager.GetString("fmtRangeIsBetween", resourceCulture);
            }
        }

        public static string fmtRangeStartsWith {
            get {
                return ResourceManager.GetString("fmtRangeStartsWith", resourceCulture);
            }
        }

        public static string fmtValueContains {
            get {
                return ResourceManager.GetString("fmtValueContains", resourceCulture);
            }
        }

        public static string fmtValueIs {
            get {
                return ResourceManager.GetString("fmtValueIs", resourceCulture);
            }
        }

        public static string fmtValueIsEqualTo {
            get {
                return ResourceManager.GetString("fmtValueIsEqualTo", resourceCulture);
            }
        }

        public static string font {
            get {
                return ResourceManager.GetString("font", resourceCulture);
            }
        }

        public static string fonts {
            get {
                return ResourceManager.GetString("fonts", resourceCulture);
            }
        }

        public static string frequency {
            get {
                return ResourceManager.GetString("frequency", resourceCulture);
            }
        }

        public static string frequencyBiMonthly {
            get {
                return ResourceManager.GetString("frequencyBiMonthly", resourceCulture);
            }
        }

        public static string frequencyBiWeekly {
            get {
                return ResourceManager.GetString("frequencyBiWeekly", resourceCulture);
            }
        }

        public static string frequencyBiYearly {
            get {
                return ResourceManager.GetString("frequencyBiYearly", resourceCulture);
            }
        }

        public static string frequencyDaily {
            get {
                return ResourceManager.GetString("frequencyDaily", resourceCulture);
            }
        }

        public static string frequencyMonthly {
            get {
                return ResourceManager.GetString("frequencyMonthly", resourceCulture);
            }
        }

        public static string frequencyTwicePerMonth {
            get {
                return ResourceManager.GetString("frequencyTwicePerMonth", resourceCulture);
            }
        }

        public static string frequencyTwicePerWeek {
            get {
                return ResourceManager.GetString("frequencyTwicePerWeek", resourceCulture);
            }
        }

        public static string frequencyTwicePerYear {
            get {
                return ResourceManager.GetString("frequencyTwicePerYear", resourceCulture);
            }
        }

        public static string frequencyWeekly {
            get {
                return ResourceManager.GetString("frequencyWeekly", resourceCulture);
            }
        }

        public static string frequencyYearly {
            get {
                return ResourceManager.GetString("frequencyYearly", resourceCulture);
            }
        }

        public static string fullName {
            get {
                return ResourceManager.GetString("fullName", resourceCulture);
            }
        }

        public static string generalManager {
            get {
                return ResourceManager.GetString("generalManager", resourceCulture);
            }
        }

        public static string generalManagers {
            get {
                return ResourceManager.GetString("generalManagers", resourceCulture);
            }
        }

        public static string help {
            get {
                return ResourceManager.GetString("help", resourceCulture);
            }
        }

        public static string hideDetails {
            get {
                return ResourceManager.GetString("hideDetails", resourceCulture);
            }
        }

        public static string hideMainWindow {
            get {
                return ResourceManager.GetString("hideMainWindow", resourceCulture);
            }
        }

        public static string hideWindow {
            get {
                return ResourceManager.GetString("hideWindow", resourceCulture);
            }
        }

        public static string homepage {
            get {
                return ResourceManager.GetString("homepage", resourceCulture);
            }
        }

        public static string homepages {
            get {
                return ResourceManager.GetString("homepages", resourceCulture);
            }
        }

        public static string IBAN {
            get {
                return ResourceManager.GetString("IBAN", resourceCulture);
            }
        }

        public static string Id {
            get {
                return ResourceManager.GetString("Id", resourceCulture);
            }
        }

        public static string identification {
            get {
                return ResourceManager.GetString("identification", resourceCulture);
            }
        }

        public static string import {
            get {
                return ResourceManager.GetString("import", resourceCulture);
            }
        }

        public static string inactive {
            get {
                return ResourceManager.GetString("inactive", resourceCulture);
            }
        }

        public static string information {
            get {
                return ResourceManager.GetString("information", resourceCulture);
            }
        }

        public static string information_abbr {
            get {
                return ResourceManager.GetString("information_abbr", resourceCulture);
            }
        }

        public static string informations {
            get {
                return ResourceManager.GetString("informations", resourceCulture);
            }
        }

        public static string informations_abbr {
            get {
                return ResourceManager.GetString("informations_abbr", resourceCulture);
            }
        }

        public static string inputDirectory {
            get {
                return ResourceManager.GetString("inputDirectory", resourceCulture);
            }
        }

        public static string inputFile {
            get {
                return ResourceManager.GetString("inputFile", resourceCulture);
            }
        }

        public static string insertRow {
            get {
                return ResourceManager.GetString("insertRow", resourceCulture);
            }
        }

        public static string insertRowAboveSelectedRow {
            get {
                return ResourceManager.GetString("insertRowAboveSelectedRow", resourceCulture);
            }
        }

        public static string insertRowBelowSelectedRow {
            get {
                return ResourceManager.GetString("insertRowBelowSelectedRow", resourceCulture);
            }
        }

        public static string invertSelection {
            get {
                return ResourceManager.GetString("invertSelection", resourceCulture);
            }
        }

        public static string invoice {
            get {
                return ResourceManager.GetString("invoice", resourceCulture);
            }
        }

        public static string invoices {
            get {
                return ResourceManager.GetString("invoices", resourceCulture);
            }
        }

        public static string isRowSelected {
            get {
                return ResourceManager.GetString("isRowSelected", resourceCulture);
            }
        }

        public static string kind {
            get {
                return ResourceManager.GetString("kind", resourceCulture);
            }
        }

        public static string kinds {
            get {
                return ResourceManager.GetString("kinds", resourceCulture);
            }
        }

        public static string landRegister {
            get {
                return ResourceManager.GetString("landRegister", resourceCulture);
            }
        }

        public static string landRegisters {
            get {
                return ResourceManager.GetString("landRegisters", resourceCulture);
            }
        }

        public static string lastName {
            get {
                return ResourceManager.GetString("lastName", resourceCulture);
            }
        }

        public static string layout {
            get {
                return ResourceManager.GetString("layout", resourceCulture);
            }
        }

        public static string letterSalutation {
            get {
                return ResourceManager.GetString("letterSalutation", resourceCulture);
            }
        }

        public static string load {
            get {
                return ResourceManager.GetString("load", resourceCulture);
            }
        }

        public static string loadingData {
            get {
                return ResourceManager.GetString("loadingData", resourceCulture);
            }
        }

        public static string loadList {
            get {
                return ResourceManager.GetString("loadList", resourceCulture);
            }
        }

        public static string LoginCopyright {
            get {
                return ResourceManager.GetString("LoginCopyright", resourceCulture);
            }
        }

        public static string longDesignation {
            get {
                return ResourceManager.GetString("longDesignation", resourceCulture);
            }
        }

        public static string longDesignations {
            get {
                return ResourceManager.GetString("longDesignations", resourceCulture);
            }
        }

        public static string mailingAddress {
            get {
                return ResourceManager.GetString("mailingAddress", resourceCulture);
            }
        }

        public static string masterData {
            get {
                return ResourceManager.GetString("masterData", resourceCulture);
            }
        }

        public static string matchcode {
            get {
                return ResourceManager.GetString("matchcode", resourceCulture);
            }
        }

        public static string maximum {
            get {
                return ResourceManager.GetString("maximum", resourceCulture);
            }
        }

        public static string median {
            get {
                return ResourceManager.GetString("median", resourceCulture);
            }
        }

        public static string millimeter {
            get {
                return ResourceManager.GetString("millimeter", resourceCulture);
            }
        }

        public static string millimeters {
            get {
                return ResourceManager.GetString("millimeters", resourceCulture);
            }
        }

        public static string millimetersSymbol {
            get {
                return ResourceManager.GetString("millimetersSymbol", resourceCulture);
            }
        }

        public static string minimum {
            get {
                return ResourceManager.GetString("minimum", resourceCulture);
            }
        }

        public static string mobilePhone {
            get {
                return ResourceManager.GetString("mobilePhone", resourceCulture);
            }
        }

        public static string mobilePhoneNumber {
            get {
                return ResourceManager.GetString("mobilePhoneNumber", resourceCulture);
            }
        }

        public static string mobilePhoneNumbers {
            get {
                return ResourceManager.GetString("mobilePhoneNumbers", resourceCulture);
            }
        }

        public static string mobilePhones {
            get {
                return ResourceManager.GetString("mobilePhones", resourceCulture);
            }
        }

        public static string month {
            get {
                return ResourceManager.GetString("month", resourceCulture);
            }
        }

        public static string months {
            get {
                return ResourceManager.GetString("months", resourceCulture);
            }
        }

        public static string moveRowDown {
            get {
                return ResourceManager.GetString("moveRowDown", resourceCulture);
            }
        }

        public static string moveRowUp {
            get {
                return ResourceManager.GetString("moveRowUp", resourceCulture);
            }
        }

        public static string moveSelectedRowDown {
            get {
                return ResourceManager.GetString("moveSelectedRowDown", resourceCulture);
            }
        }

        public static string moveSelectedRowUp {
            get {
                return ResourceManager.GetString("moveSelectedRowUp", resourceCulture);
            }
        }

        public static string municipalities {
            get {
                return ResourceManager.GetString("municipalities", resourceCulture);
            }
        }

        public static string municipality {
            get {
                return ResourceManager.GetString("municipality", resourceCulture);
            }
        }

        public static string municipalityNumber {
            get {
                return ResourceManager.GetString("municipalityNumber", resourceCulture);
            }
        }

        public static string municipalityNumbers {
            get {
                return ResourceManager.GetString("municipalityNumbers", resourceCulture);
            }
        }

        public static string name {
            get {
                return ResourceManager.GetString("name", resourceCulture);
            }
        }

        public static string no {
            get {
                return ResourceManager.GetString("no", resourceCulture);
            }
        }

        public static string number {
            get {
                return ResourceManager.GetString("number", resourceCulture);
            }
        }

        public static string number_abbr {
            get {
                return ResourceManager.GetString("number_abbr", resourceCulture);
            }
        }

        public static string ok {
            get {
                return ResourceManager.GetString("ok", resourceCulture);
            }
        }

        public static string open {
            get {
                return ResourceManager.GetString("open", resourceCulture);
            }
        }

        public static string openEmail {
            get {
                return ResourceManager.GetString("openEmail", resourceCulture);
            }
        }

        public static string openFindDialog {
            get {
                return ResourceManager.GetString("openFindDialog", resourceCulture);
            }
        }

        public static string openWindow {
            get {
                return ResourceManager.GetString("openWindow", resourceCulture);
            }
        }

        public static string openWindows {
            get {
                return ResourceManager.GetString("openWindows", resourceCulture);
            }
        }

        public static string option {
            get {
                return ResourceManager.GetString("option", resourceCulture);
            }
        }

        public static string options {
            get {
                return ResourceManager.GetString("options", resourceCulture);
            }
        }

        public static string outputDirectory {
            get {
                return ResourceManager.GetString("outputDirectory", resourceCulture);
            }
        }

        public static string outputFile {
            get {
                return ResourceManager.GetString("outputFile", resourceCulture);
            }
        }

        public static string page {
            get {
                return ResourceManager.GetString("page", resourceCulture);
            }
        }

        public static string pageFormat {
            get {
                return ResourceManager.GetString("pageFormat", resourceCulture);
            }
        }

        public static string pageMargin {
            get {
                return ResourceManager.GetString("pageMargin", resourceCulture);
            }
        }

        public static string pageMargins {
            get {
                return ResourceManager.GetString("pageMargins", resourceCulture);
            }
        }

        public static string pageOrientation {
            get {
                return ResourceManager.GetString("pageOrientation", resourceCulture);
            }
        }

        public static string pageOrientationLandscape {
            get {
                return ResourceManager.GetString("pageOrientationLandscape", resourceCulture);
            }
        }

        public static string pageOrientationPortrait {
            get {
                return ResourceManager.GetString("pageOrientationPortrait", resourceCulture);
            }
        }

        public static string pages {
            get {
                return ResourceManager.GetString("pages", resourceCulture);
            }
        }

        public static string password {
            get {
                return ResourceManager.GetString("password", resourceCulture);
            }
        }

        public static string passwords {
            get {
                return ResourceManager.GetString("passwords", resourceCulture);
            }
        }

        public static string percent {
            get {
                return ResourceManager.GetString("percent", resourceCulture);
            }
        }

        public static string percent_sign {
            get {
                return ResourceManager.GetString("percent_sign", resourceCulture);
            }
        }

        public static string percents {
            get {
                return ResourceManager.GetString("percents", resourceCulture);
            }
        }

        public static string phone {
            get {
                return ResourceManager.GetString("phone", resourceCulture);
            }
        }

        public static string phoneAreaCode {
            get {
                return ResourceManager.GetString("phoneAreaCode", resourceCulture);
            }
        }

        public static string phoneCountryCode {
            get {
                return ResourceManager.GetString("phoneCountryCode", resourceCulture);
            }
        }

        public static string phoneNumber {
            get {
                return ResourceManager.GetString("phoneNumber", resourceCulture);
            }
        }

        public static string phoneNumbers {
            get {
                return ResourceManager.GetString("phoneNumbers", resourceCulture);
            }
        }

        public static string phoneOrMobilePhone {
            get {
                return ResourceManager.GetString("phoneOrMobilePhone", resourceCulture);
            }
        }

        public static string phoneOrMobilePhone_abbr {
            get {
                return ResourceManager.GetString("phoneOrMobilePhone_abbr", resourceCulture);
            }
        }

        public static string phoneOrMobilePhoneNumber {
            get {
                return ResourceManager.GetString("phoneOrMobilePhoneNumber", resourceCulture);
            }
        }

        public static string phoneOrMobilePhoneNumber_abbr {
            get {
                return ResourceManager.GetString("phoneOrMobilePhoneNumber_abbr", resourceCulture);
            }
        }

        public static string placeOfJurisdiction {
            get {
                return ResourceManager.GetString("placeOfJurisdiction", resourceCulture);
            }
        }

        public static string point {
            get {
                return ResourceManager.GetString("point", resourceCulture);
            }
        }

        public static string points {
            get {
                return ResourceManager.GetString("points", resourceCulture);
            }
        }

        public static string pointsSymbol {
            get {
                return ResourceManager.GetString("pointsSymbol", resourceCulture);
            }
        }

        public static string postalAddress {
            get {
                return ResourceManager.GetString("postalAddress", resourceCulture);
            }
        }

        public static string postalAddresses {
            get {
                return ResourceManager.GetString("postalAddresses", resourceCulture);
            }
        }

        public static string postalCity {
            get {
                return ResourceManager.GetString("postalCity", resourceCulture);
            }
        }

        public static string postalCode {
            get {
                return ResourceManager.GetString("postalCode", resourceCulture);
            }
        }

        public static string postalCode_abbr {
            get {
                return ResourceManager.GetString("postalCode_abbr", resourceCulture);
            }
        }

        public static string postalCodeAndCity {
            get {
                return ResourceManager.GetString("postalCodeAndCity", resourceCulture);
            }
        }

        public static string postalCodeAndCity_abbr {
            get {
                return ResourceManager.GetString("postalCodeAndCity_abbr", resourceCulture);
            }
        }

        public static string postalCodes {
            get {
                return ResourceManager.GetString("postalCodes", resourceCulture);
            }
        }

        public static string postalCountry {
            get {
                return ResourceManager.GetString("postalCountry", resourceCulture);
            }
        }

        public static string print {
            get {
                return ResourceManager.GetString("print", resourceCulture);
            }
        }

        public static string printer {
            get {
                return ResourceManager.GetString("printer", resourceCulture);
            }
        }

        public static string printFooterPageOf {
            get {
                return ResourceManager.GetString("printFooterPageOf", resourceCulture);
            }
        }

        public static string printForm {
            get {
                return ResourceManager.GetString("printForm", resourceCulture);
            }
        }

        public static string printing {
            get {
                return ResourceManager.GetString("printing", resourceCulture);
            }
        }

        public static string printingDate {
            get {
                return ResourceManager.GetString("printingDate", resourceCulture);
            }
        }

        public static string printingDateTime {
            get {
                return ResourceManager.GetString("printingDateTime", resourceCulture);
            }
        }

        public static string printingOptions {
            get {
                return ResourceManager.GetString("printingOptions", resourceCulture);
            }
        }

        public static string printingRange {
            get {
                return ResourceManager.GetString("printingRange", resourceCulture);
            }
        }

        public static string printingTime {
            get {
                return ResourceManager.GetString("printingTime", resourceCulture);
            }
        }

        public static string printList {
            get {
                return ResourceManager.GetString("printList", resourceCulture);
            }
        }

        public static string printListWithoutPreview {
            get {
                return ResourceManager.GetString("printListWithoutPreview", resourceCulture);
            }
        }

        public static string printListWithPreview {
            get {
                return ResourceManager.GetString("printListWithPreview", resourceCulture);
            }
        }

        public static string printListWithPrinterSelection {
            get {
                return ResourceManager.GetString("printListWithPrinterSelection", resourceCulture);
            }
        }

        public static string printLog {
            get {
                return ResourceManager.GetString("printLog", resourceCulture);
            }
        }

        public static string printOnStdPrinter {
            get {
                return ResourceManager.GetString("printOnStdPrinter", resourceCulture);
            }
        }

        public static string printout {
            get {
                return ResourceManager.GetString("printout", resourceCulture);
            }
        }

        public static string printouts {
            get {
                return ResourceManager.GetString("printouts", resourceCulture);
            }
        }

        public static string printReport {
            get {
                return ResourceManager.GetString("printReport", resourceCulture);
            }
        }

        public static string printSerialLetters {
            get {
                return ResourceManager.GetString("printSerialLetters", resourceCulture);
            }
        }

        public static string printWithoutPreview {
            get {
                return ResourceManager.GetString("printWithoutPreview", resourceCulture);
            }
        }

        public static string printWithPreview {
            get {
                return ResourceManager.GetString("printWithPreview", resourceCulture);
            }
        }

        public static string printWithPrinterSelection {
            get {
                return ResourceManager.GetString("printWithPrinterSelection", resourceCulture);
            }
        }

        public static string professional {
            get {
                return ResourceManager.GetString("professional", resourceCulture);
            }
        }

        public static string professionals {
            get {
                return ResourceManager.GetString("professionals", resourceCulture);
            }
        }

        public static string program {
            get {
                return ResourceManager.GetString("program", resourceCulture);
            }
        }

        public static string programs {
            get {
                return ResourceManager.GetString("programs", resourceCulture);
            }
        }

        public static string progress {
            get {
                return ResourceManager.GetString("progress", resourceCulture);
            }
        }

        public static string range {
            get {
                return ResourceManager.GetString("range", resourceCulture);
            }
        }

        public static string rangingFrom {
            get {
                return ResourceManager.GetString("rangingFrom", resourceCulture);
            }
        }

        public static string rangingTo {
            get {
                return ResourceManager.GetString("rangingTo", resourceCulture);
            }
        }

        public static string recipient {
            get {
                return ResourceManager.GetString("recipient", resourceCulture);
            }
        }

        public static string reloadList {
            get {
                return ResourceManager.GetString("reloadList", resourceCulture);
            }
        }

        public static string remark {
            get {
                return ResourceManager.GetString("remark", resourceCulture);
            }
        }

        public static string remarks {
            get {
                return ResourceManager.GetString("remarks", resourceCulture);
            }
        }

        public static string removeRow {
            get {
                return ResourceManager.GetString("removeRow", resourceCulture);
            }
        }

        public static string removeSelectedRow {
            get {
                return ResourceManager.GetString("removeSelectedRow", resourceCulture);
            }
        }

        public static string requirement {
            get {
                return ResourceManager.GetString("requirement", resourceCulture);
            }
        }

        public static string requirements {
            get {
                return ResourceManager.GetString("requirements", resourceCulture);
            }
        }

        public static string restoreMainWindow {
            get {
                return ResourceManager.GetString("restoreMainWindow", resourceCulture);
            }
        }

        public static string restoreWindow {
            get {
                return ResourceManager.GetString("restoreWindow", resourceCulture);
            }
        }

        public static string returnValue {
            get {
                return ResourceManager.GetString("returnValue", resourceCulture);
            }
        }

        public static string returnValues {
            get {
                return ResourceManager.GetString("returnValues", resourceCulture);
            }
        }

        public static string row {
            get {
                return ResourceManager.GetString("row", resourceCulture);
            }
        }

        public static string rows {
            get {
                return ResourceManager.GetString("rows", resourceCulture);
            }
        }

        public static string salutation {
            get {
                return ResourceManager.GetString("salutation", resourceCulture);
            }
        }

        public static string save {
            get {
                return ResourceManager.GetString("save", resourceCulture);
            }
        }

        public static string saveAs {
            get {
                return ResourceManager.GetString("saveAs", resourceCulture);
            }
        }

        public static string saveAsExcel {
            get {
                return ResourceManager.GetString("saveAsExcel", resourceCulture);
            }
        }

        public static string saveAsPdf {
            get {
                return ResourceManager.GetString("saveAsPdf", resourceCulture);
            }
        }

        public static string saveLog {
            get {
                return ResourceManager.GetString("saveLog", resourceCulture);
            }
        }

        public static string screen {
            get {
                return ResourceManager.GetString("screen", resourceCulture);
            }
        }

        public static string searchCriteria {
            get {
                return ResourceManager.GetString("searchCriteria", resourceCulture);
            }
        }

        public static string select {
            get {
                return ResourceManager.GetString("select", resourceCulture);
            }
        }

        public static string selectAll {
            get {
                return ResourceManager.GetString("selectAll", resourceCulture);
            }
        }

        public static string selectNone {
            get {
                return ResourceManager.GetString("selectNone", resourceCulture);
            }
        }

        public static string selectNothing {
            get {
                return ResourceManager.GetString("selectNothing", resourceCulture);
            }
        }

        public static string sendEmail {
            get {
                return ResourceManager.GetString("sendEmail", resourceCulture);
            }
        }

        public static string sendEmail_Forward {
            get {
                return ResourceManager.GetString("sendEmail_Forward", resourceCulture);
            }
        }

        public static string sendEmail_New {
            get {
                return ResourceManager.GetString("sendEmail_New", resourceCulture);
            }
        }

        public static string sendEmail_Reply {
            get {
                return ResourceManager.GetString("sendEmail_Reply", resourceCulture);
            }
        }

        public static string sendSMS {
            get {
                return ResourceManager.GetString("sendSMS", resourceCulture);
            }
        }

        public static string serialLetter {
            get {
                return ResourceManager.GetString("serialLetter", resourceCulture);
            }
        }

        public static string serialLetters {
            get {
                return ResourceManager.GetString("serialLetters", resourceCulture);
            }
        }

        public static string serialNumber {
            get {
                return ResourceManager.GetString("serialNumber", resourceCulture);
            }
        }

        public static string serialNumber_abbr {
            get {
                return ResourceManager.GetString("serialNumber_abbr", resourceCulture);
            }
        }

        public static string setting {
            get {
                return ResourceManager.GetString("setting", resourceCulture);
            }
        }

        public static string settings {
            get {
                return ResourceManager.GetString("settings", resourceCulture);
            }
        }

        public static string shortDesignation {
            get {
                return ResourceManager.GetString("shortDesignation", resourceCulture);
            }
        }

        public static string shortDesignations {
            get {
                return ResourceManager.GetString("shortDesignations", resourceCulture);
            }
        }

        public static string showDetails {
            get {
                return ResourceManager.GetString("showDetails", resourceCulture);
            }
        }

        public static string skip {
            get {
                return ResourceManager.GetString("skip", resourceCulture);
            }
        }

        public static string skipped {
            get {
                return ResourceManager.GetString("skipped", resourceCulture);
            }
        }

        public static string sorting_noun {
            get {
                return ResourceManager.GetString("sorting_noun", resourceCulture);
            }
        }

        public static string squareMeter {
            get {
                return ResourceManager.GetString("squareMeter", resourceCulture);
            }
        }

        public static string squareMeters {
            get {
                return ResourceManager.GetString("squareMeters", resourceCulture);
            }
        }

        public static string squareMetersSymbol {
            get {
                return ResourceManager.GetString("squareMetersSymbol", resourceCulture);
            }
        }

        public static string state {
            get {
                return ResourceManager.GetString("state", resourceCulture);
            }
        }

        public static string states {
            get {
                return ResourceManager.GetString("states", resourceCulture);
            }
        }

        public static string stickerMargin {
            get {
                return ResourceManager.GetString("stickerMargin", resourceCulture);
            }
        }

        public static string stickerMargins {
            get {
                return ResourceManager.GetString("stickerMargins", resourceCulture);
            }
        }

        public static string stickersPerPage {
            get {
                return ResourceManager.GetString("stickersPerPage", resourceCulture);
            }
        }

        public static string street {
            get {
                return ResourceManager.GetString("street", resourceCulture);
            }
        }

        public static string streetAddress {
            get {
                return ResourceManager.GetString("streetAddress", resourceCulture);
            }
        }

        public static string streets {
            get {
                return ResourceManager.GetString("streets", resourceCulture);
            }
        }

        public static string subject {
            get {
                return ResourceManager.GetString("subject", resourceCulture);
            }
        }

        public static string sum {
            get {
                return ResourceManager.GetString("sum", resourceCulture);
            }
        }

        public static string summaries {
            get {
                return ResourceManager.GetString("summaries", resourceCulture);
            }
        }

        public static string summary {
            get {
                return ResourceManager.GetString("summary", resourceCulture);
            }
        }

        public static string sums {
            get {
                return ResourceManager.GetString("sums", resourceCulture);
            }
        }

        public static string table {
            get {
                return ResourceManager.GetString("table", resourceCulture);
            }
        }

        public static string tableColumn {
            get {
                return ResourceManager.GetString("tableColumn", resourceCulture);
            }
        }

        public static string tableColumns {
            get {
                return ResourceManager.GetString("tableColumns", resourceCulture);
            }
        }

        public static string tableRow {
            get {
                return ResourceManager.GetString("tableRow", resourceCulture);
            }
        }

        public static string tableRows {
            get {
                return ResourceManager.GetString("tableRows", resourceCulture);
            }
        }

        public static string tables {
            get {
                return ResourceManager.GetString("tables", resourceCulture);
            }
        }

        public static string taxOffice {
            get {
                return ResourceManager.GetString("taxOffice", resourceCulture);
            }
        }

        public static string taxOffices {
            get {
                return ResourceManager.GetString("taxOffices", resourceCulture);
            }
        }

        public static string text {
            get {
                return ResourceManager.GetString("text", resourceCulture);
            }
        }

        public static string texts {
            get {
                return ResourceManager.GetString("texts", resourceCulture);
            }
        }

        public static string time {
            get {
                return ResourceManager.GetString("time", resourceCulture);
            }
        }

        public static string timePeriod {
            get {
                return ResourceManager.GetString("timePeriod", resourceCulture);
            }
        }

        public static string title {
            get {
                return ResourceManager.GetString("title", resourceCulture);
            }
        }

        public static string totalCount {
            get {
                return ResourceManager.GetString("totalCount", resourceCulture);
            }
        }

        public static string totalProgress {
            get {
                return ResourceManager.GetString("totalProgress", resourceCulture);
            }
        }

        public static string totalSum {
            get {
                return ResourceManager.GetString("totalSum", resourceCulture);
            }
        }

        public static string totalSums {
            get {
                return ResourceManager.GetString("totalSums", resourceCulture);
            }
        }

        public static string value {
            get {
                return ResourceManager.GetString("value", resourceCulture);
            }
        }

        public static string values {
            get {
                return ResourceManager.GetString("values", resourceCulture);
            }
        }

        public static string version {
            get {
                return ResourceManager.GetString("version", resourceCulture);
            }
        }

        public static string versions {
            get {
                return ResourceManager.GetString("versions", resourceCulture);
            }
        }

        public static string visibleColumns {
            get {
                return ResourceManager.GetString("visibleColumns", resourceCulture);
            }
        }

        public static string window {
            get {
                return ResourceManager.GetString("window", resourceCulture);
            }
        }

        public static string windows {
            get {
                return ResourceManager.GetString("windows", resourceCulture);
            }
        }

        public static string year {
            get {
                return ResourceManager.GetString("year", resourceCulture);
            }
        }

        public static string years {
            get {
                return ResourceManager.GetString("years", resourceCulture);
            }
        }

        public static string yes {
            get {
                return ResourceManager.GetString("yes", resourceCulture);
            }
        }
    }
}
