namespace Cylanor {


    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class MigraDocPrintTexte {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal MigraDocPrintTexte() {
        }
        
        /// <summary>
        ///  Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Cylanor.MigraDocPrintTexte", typeof(MigraDocPrintTexte).Assembly);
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
            set {
                resourceCulture = value;
            }
        }
        
        public static string __IndexAngemessenText2 {
            get {
                return ResourceManager.GetString("__IndexAngemessenText2", resourceCulture);
            }
        }

        public static string __IndexGeschaeftText2 {
            get {
                return ResourceManager.GetString("__IndexGeschaeftText2", resourceCulture);
            }
        }

        public static string __IndexKatDText2 {
            get {
                return ResourceManager.GetString("__IndexKatDText2", resourceCulture);
            }
        }

        public static string __IndexRichtwertText3 {
            get {
                return ResourceManager.GetString("__IndexRichtwertText3", resourceCulture);
            }
        }

        public static string _IndexJul2023RichtwertText1 {
            get {
                return ResourceManager.GetString("_IndexJul2023RichtwertText1", resourceCulture);
            }
        }

        public static string _IndexJul2023RichtwertText2 {
            get {
                return ResourceManager.GetString("_IndexJul2023RichtwertText2", resourceCulture);
            }
        }

        public static string AnzeigepflichtenText {
            get {
                return ResourceManager.GetString("AnzeigepflichtenText", resourceCulture);
            }
        }

        public static string AnzeigepflichtenUeberschrift {
            get {
                return ResourceManager.GetString("AnzeigepflichtenUeberschrift", resourceCulture);
            }
        }

        public static string AufzugskostenanteilText1 {
            get {
                return ResourceManager.GetString("AufzugskostenanteilText1", resourceCulture);
            }
        }

        public static string AufzugskostenanteilText1Angemessen_Teilanwendung {
            get {
                return ResourceManager.GetString("AufzugskostenanteilText1Angemessen_Teilanwendung", resourceCulture);
            }
        }

        public static string AufzugskostenanteilText1Angemessen_Vollausnahme {
            get {
                return ResourceManager.GetString("AufzugskostenanteilText1Angemessen_Vollausnahme", resourceCulture);
            }
        }

        public static string AufzugskostenanteilText2 {
            get {
                return ResourceManager.GetString("AufzugskostenanteilText2", resourceCulture);
            }
        }

        public static string AufzugskostenanteilText2Angemessen_Teilanwendung {
            get {
                return ResourceManager.GetString("AufzugskostenanteilText2Angemessen_Teilanwendung", resourceCulture);
            }
        }

        public static string AufzugskostenanteilText2Angemessen_Vollausnahme {
            get {
                return ResourceManager.GetString("AufzugskostenanteilText2Angemessen_Vollausnahme", resourceCulture);
            }
        }

        public static string AufzugskostenanteilText3 {
            get {
                return ResourceManager.GetString("AufzugskostenanteilText3", resourceCulture);
            }
        }

        public static string AufzugskostenanteilText4 {
            get {
                return ResourceManager.GetString("AufzugskostenanteilText4", resourceCulture);
            }
        }

        public static string BefristetText1Angemessen_Teilanwendung {
            get {
                return ResourceManager.GetString("BefristetText1Angemessen_Teilanwendung", resourceCulture);
            }
        }

        public static string BefristetText1Angemessen_Vollanwendung {
            get {
                return ResourceManager.GetString("BefristetText1Angemessen_Vollanwendung", resourceCulture);
            }
        }

        public static string BefristetText1Angemessen_Vollausnahme {
            get {
                return ResourceManager.GetString("BefristetText1Angemessen_Vollausnahme", resourceCulture);
            }
        }

        public static string BefristetText1Geschaeft {
            get {
                return ResourceManager.GetString("BefristetText1Geschaeft", resourceCulture);
            }
        }

        public static string BefristetText1KatD {
            get {
                return ResourceManager.GetString("BefristetText1KatD", resourceCulture);
            }
        }

        public static string BefristetText1Richtwert {
            get {
                return ResourceManager.GetString("BefristetText1Richtwert", resourceCulture);
            }
        }

        public static string BefristetText2a {
            get {
                return ResourceManager.GetString("BefristetText2a", resourceCulture);
            }
        }

        public static string BefristetText2b {
            get {
                return ResourceManager.GetString("BefristetText2b", resourceCulture);
            }
        }

        public static string BefristetText2c {
            get {
                return ResourceManager.GetString("BefristetText2c", resourceCulture);
            }
        }

        public static string BefristetText3 {
            get {
                return ResourceManager.GetString("BefristetText3", resourceCulture);
            }
        }

        public static string BefristungText1 {
            get {
                return ResourceManager.GetString("BefristungText1", resourceCulture);
            }
        }

        public static string BefristungText2 {
            get {
                return ResourceManager.GetString("BefristungText2", resourceCulture);
            }
        }

        public static string BeiblattAbsatz1 {
            get {
                return ResourceManager.GetString("BeiblattAbsatz1", resourceCulture);
            }
        }

        public static string BeiblattAbsatz10 {
            get {
                return ResourceManager.GetString("BeiblattAbsatz10", resourceCulture);
            }
        }

        public static string BeiblattAbsatz11 {
            get {
                return ResourceManager.GetString("BeiblattAbsatz11", resourceCulture);
            }
        }

        public static string BeiblattAbsatz12 {
            get {
                return ResourceManager.GetString("BeiblattAbsatz12", resourceCulture);
            }
        }

        public static string BeiblattAbsatz13 {
            get {
                return ResourceManager.GetString("BeiblattAbsatz13", resourceCulture);
            }
        }

        public static string BeiblattAbsatz14 {
            get {
                return ResourceManager.GetString("BeiblattAbsatz14", resourceCulture);
            }
        }

        public static string BeiblattAbsatz2 {
            get {
                return ResourceManager.GetString("BeiblattAbsatz2", resourceCulture);
            }
        }

        public static string BeiblattAbsatz3 {
            get {
                return ResourceManager.GetString("BeiblattAbsatz3", resourceCulture);
            }
        }

        public static string BeiblattAbsatz4 {
            get {
                return ResourceManager.GetString("BeiblattAbsatz4", resourceCulture);
            }
        }

        public static string BeiblattAbsatz5 {
            get {
                return ResourceManager.GetString("BeiblattAbsatz5", resourceCulture);
            }
        }

        public static string BeiblattAbsatz6 {
            get {
                return ResourceManager.GetString("BeiblattAbsatz6", resourceCulture);
            }
        }

        public static string BeiblattAbsatz7 {
            get {
                return ResourceManager.GetString("BeiblattAbsatz7", resourceCulture);
            }
        }

        public static string BeiblattAbsatz8 {
            get {
                return ResourceManager.GetString("BeiblattAbsatz8", resourceCulture);
            }
        }

        public static string BeiblattAbsatz9 {
            get {
                return ResourceManager.GetString("BeiblattAbsatz9", resourceCulture);
            }
        }

        public static string BestandteilePauschalmietzins1a {
            get {
                return ResourceManager.GetString("BestandteilePauschalmietzins1a", resourceCulture);
            }
        }

        public static string BestandteilePauschalmietzins1b {
            get {
                return ResourceManager.GetString("BestandteilePauschalmietzins1b", resourceCulture);
            }
        }

        public static string BestandteileText10 {
            get {
                return ResourceManager.GetString("BestandteileText10", resourceCulture);
            }
        }

        public static string BestandteileText1a {
            get {
                return ResourceManager.GetString("BestandteileText1a", resourceCulture);
            }
        }

        public static string BestandteileText1b {
            get {
                return ResourceManager.GetString("BestandteileText1b", resourceCulture);
            }
        }

        public static string BestandteileText2 {
            get {
                return ResourceManager.GetString("BestandteileText2", resourceCulture);
            }
        }

        public static string BestandteileText3 {
            get {
                return ResourceManager.GetString("BestandteileText3", resourceCulture);
            }
        }

        public static string BestandteileText4 {
            get {
                return ResourceManager.GetString("BestandteileText4", resourceCulture);
            }
        }

        public static string BestandteileText4Angemessen_Teilanwendung {
            get {
                return ResourceManager.GetString("BestandteileText4Angemessen_Teilanwendung", resourceCulture);
            }
        }

        public static string BestandteileText4Angemessen_Vollausnahme {
            get {
                return ResourceManager.GetString("BestandteileText4Angemessen_Vollausnahme", resourceCulture);
            }
        }

        public static string BestandteileText5 {
            get {
                return ResourceManager.GetString("BestandteileText5", resourceCulture);
            }
        }

        public static string BestandteileText6 {
            get {
                return ResourceManager.GetString("BestandteileText6", resourceCulture);
            }
        }

        public static string BestandteileText7 {
            get {
                return ResourceManager.GetString("BestandteileText7", resourceCulture);
            }
        }

        public static string BestandteileText7Angemessen_Teilanwendung {
            get {
                return ResourceManager.GetString("BestandteileText7Angemessen_Teilanwendung", resourceCulture);
            }
        }

        public static string BestandteileText7Angemessen_Vollausnahme {
            get {
                return ResourceManager.GetString("BestandteileText7Angemessen_Vollausnahme", resourceCulture);
            }
        }

        public static string BestandteileText8 {
            get {
                return ResourceManager.GetString("BestandteileText8", resourceCulture);
            }
        }

        public static string BestandteileText8Angemessen_Teilanwendung {
            get {
                return ResourceManager.GetString("BestandteileText8Angemessen_Teilanwendung", resourceCulture);
            }
        }

        public static string BestandteileText8Angemessen_Vollausnahme {
            get {
                return ResourceManager.GetString("BestandteileText8Angemessen_Vollausnahme", resourceCulture);
            }
        }

        public static string BestandteileText9a {
            get {
                return ResourceManager.GetString("BestandteileText9a", resourceCulture);
            }
        }

        public static string BestandteileText9b {
            get {
                return ResourceManager.GetString("BestandteileText9b", resourceCulture);
            }
        }

        public static string BestandteileText9c {
            get {
                return ResourceManager.GetString("BestandteileText9c", resourceCulture);
            }
        }

        public static string Betriebskosten1Angemessen_Teilanwendung {
            get {
                return ResourceManager.GetString("Betriebskosten1Angemessen_Teilanwendung", resourceCulture);
            }
        }

        public static string Betriebskosten1Angemessen_Vollausnahme {
            get {
                return ResourceManager.GetString("Betriebskosten1Angemessen_Vollausnahme", resourceCulture);
            }
        }

        public static string Betriebskosten2_1_1Angemessen_Teilanwendung {
            get {
                return ResourceManager.GetString("Betriebskosten2_1_1Angemessen_Teilanwendung", resourceCulture);
            }
        }

        public static string Betriebskosten2_1_1Angemessen_Vollausnahme {
            get {
                return ResourceManager.GetString("Betriebskosten2_1_1Angemessen_Vollausnahme", resourceCulture);
            }
        }

        public static string Betriebskosten2_1_2Angemessen_Teilanwendung {
            get {
                return ResourceManager.GetString("Betriebskosten2_1_2Angemessen_Teilanwendung", resourceCulture);
            }
        }

        public static string Betriebskosten2_1_2Angemessen_Vollausnahme {
            get {
                return ResourceManager.GetString("Betriebskosten2_1_2Angemessen_Vollausnahme", resourceCulture);
            }
        }

        public static string Betriebskosten2_1_3Angemessen_Teilanwendung {
            get {
                return ResourceManager.GetString("Betriebskosten2_1_3Angemessen_Teilanwendung", resourceCulture);
            }
        }

        public static string Betriebskosten2_1_3Angemessen_Vollausnahme {
            get {
                return ResourceManager.GetString("Betriebskosten2_1_3Angemessen_Vollausnahme", resourceCulture);
            }
        }

        public static string Betriebskosten2_1_4Angemessen_Teilanwendung {
            get {
                return ResourceManager.GetString("Betriebskosten2_1_4Angemessen_Teilanwendung", resourceCulture);
            }
        }

        public static string Betriebskosten2_1_4Angemessen_Vollausnahme {
            get {
                return ResourceManager.GetString("Betriebskosten2_1_4Angemessen_Vollausnahme", resourceCulture);
            }
        }

        public static string Betriebskosten2_1_5Angemessen_Teilanwendung {
            get {
                return ResourceManager.GetString("Betriebskosten2_1_5Angemessen_Teilanwendung", resourceCulture);
            }
        }

        public static string Betriebskosten2_1_5Angemessen_Vollausnahme {
            get {
                return ResourceManager.GetString("Betriebskosten2_1_5Angemessen_Vollausnahme", resourceCulture);
            }
        }

        public static string Betriebskosten2_1_6Angemessen_Teilanwendung {
            get {
                return ResourceManager.GetString("Betriebskosten2_1_6Angemessen_Teilanwendung", resourceCulture);
            }
        }

        public static string Betriebskosten2_1_6Angemessen_Vollausnahme {
            get {
                return ResourceManager.GetString("Betriebskosten2_1_6Angemessen_Vollausnahme", resourceCulture);
            }
        }

        public static string Betriebskosten2_1_7_1Angemessen_Teilanwendung {
            get {
                return ResourceManager.GetString("Betriebskosten2_1_7_1Angemessen_Teilanwendung", resourceCulture);
            }
        }

        public static string Betriebskosten2_1_7_1Angemessen_Vollausnahme {
            get {
                return ResourceManager.GetString("Betriebskosten2_1_7_1Angemessen_Vollausnahme", resourceCulture);
            }
        }

        public static string Betriebskosten2_1_7_2Angemessen_Teilanwendung {
            get {
                return ResourceManager.GetString("Betriebskosten2_1_7_2Angemessen_Teilanwendung", resourceCulture);
            }
        }

        public static string Betriebskosten2_1_7_2Angemessen_Vollausnahme {
            get {
                return ResourceManager.GetString("Betriebskosten2_1_7_2Angemessen_Vollausnahme", resourceCulture);
            }
        }

        public static string Betriebskosten2_1_7_3Angemessen_Teilanwendung {
            get {
                return ResourceManager.GetString("Betriebskosten2_1_7_3Angemessen_Teilanwendung", resourceCulture);
            }
        }

        public static string Betriebskosten2_1_7_3Angemessen_Vollausnahme {
            get {
                return ResourceManager.GetString("Betriebskosten2_1_7_3Angemessen_Vollausnahme", resourceCulture);
            }
        }

        public static string Betriebskosten2_1_7Angemessen_Teilanwendung {
            get {
                return ResourceManager.GetString("Betriebskosten2_1_7Angemessen_Teilanwendung", resourceCulture);
            }
        }

        public static string Betriebskosten2_1_7Angemessen_Vollausnahme {
            get {
                return ResourceManager.GetString("Betriebskosten2_1_7Angemessen_Vollausnahme", resourceCulture);
            }
        }

        public static string Betriebskosten2_1_8Angemessen_Teilanwendung {
            get {
                return ResourceManager.GetString("Betriebskosten2_1_8Angemessen_Teilanwendung", resourceCulture);
            }
        }

        public static string Betriebskosten2_1_8Angemessen_Vollausnahme {
            get {
                return ResourceManager.GetString("Betriebskosten2_1_8Angemessen_Vollausnahme", resourceCulture);
            }
        }

        public static string Betriebskosten2_1Angemessen_Teilanwendung {
            get {
                return ResourceManager.GetString("Betriebskosten2_1Angemessen_Teilanwendung", resourceCulture);
            }
        }

        public static string Betriebskosten2_1Angemessen_Vollausnahme {
            get {
                return ResourceManager.GetString("Betriebskosten2_1Angemessen_Vollausnahme", resourceCulture);
            }
        }

        public static string Betriebskosten2_2Angemessen_Teilanwendung {
            get {
                return ResourceManager.GetString("Betriebskosten2_2Angemessen_Teilanwendung", resourceCulture);
            }
        }

        public static string Betriebskosten2_2Angemessen_Vollausnahme {
            get {
                return ResourceManager.GetString("Betriebskosten2_2Angemessen_Vollausnahme", resourceCulture);
            }
        }

        public static string Betriebskosten2_3Angemessen_Teilanwendung {
            get {
                return ResourceManager.GetString("Betriebskosten2_3Angemessen_Teilanwendung", resourceCulture);
            }
        }

        public static string Betriebskosten2_3Angemessen_Vollausnahme {
            get {
                return ResourceManager.GetString("Betriebskosten2_3Angemessen_Vollausnahme", resourceCulture);
            }
        }

        public static string Betriebskosten2_4Angemessen_Teilanwendung {
            get {
                return ResourceManager.GetString("Betriebskosten2_4Angemessen_Teilanwendung", resourceCulture);
            }
        }

        public static string Betriebskosten2_4Angemessen_Vollausnahme {
            get {
                return ResourceManager.GetString("Betriebskosten2_4Angemessen_Vollausnahme", resourceCulture);
            }
        }

        public static string Betriebskosten2_5Angemessen_Teilanwendung {
            get {
                return ResourceManager.GetString("Betriebskosten2_5Angemessen_Teilanwendung", resourceCulture);
            }
        }

        public static string Betriebskosten2_5Angemessen_Vollausnahme {
            get {
                return ResourceManager.GetString("Betriebskosten2_5Angemessen_Vollausnahme", resourceCulture);
            }
        }

        public static string BetriebskostenanteilText1 {
            get {
                return ResourceManager.GetString("BetriebskostenanteilText1", resourceCulture);
            }
        }

        public static string BetriebskostenanteilText1Angemessen_Teilanwendung {
            get {
                return ResourceManager.GetString("BetriebskostenanteilText1Angemessen_Teilanwendung", resourceCulture);
            }
        }

        public static string BetriebskostenanteilText1Angemessen_Vollausnahme {
            get {
                return ResourceManager.GetString("BetriebskostenanteilText1Angemessen_Vollausnahme", resourceCulture);
            }
        }

        public static string BetriebskostenanteilText2a {
            get {
                return ResourceManager.GetString("BetriebskostenanteilText2a", resourceCulture);
            }
        }

        public static string BetriebskostenanteilText2Angemessen_Teilanwendung {
            get {
                return ResourceManager.GetString("BetriebskostenanteilText2Angemessen_Teilanwendung", resourceCulture);
            }
        }

        public static string BetriebskostenanteilText2Angemessen_Vollausnahme {
            get {
                return ResourceManager.GetString("BetriebskostenanteilText2Angemessen_Vollausnahme", resourceCulture);
            }
        }

        public static string BetriebskostenanteilText2b {
            get {
                return ResourceManager.GetString("BetriebskostenanteilText2b", resourceCulture);
            }
        }

        public static string BetriebskostenanteilText2c {
            get {
                return ResourceManager.GetString("BetriebskostenanteilText2c", resourceCulture);
            }
        }

        public static string ErhoehungText1 {
            get {
                return ResourceManager.GetString("ErhoehungText1", resourceCulture);
            }
        }

        public static string ErhoehungText2a {
            get {
                return ResourceManager.GetString("ErhoehungText2a", resourceCulture);
            }
        }

        public static string ErhoehungText2b {
            get {
                return ResourceManager.GetString("ErhoehungText2b", resourceCulture);
            }
        }

        public static string ErhoehungText3a {
            get {
                return ResourceManager.GetString("ErhoehungText3a", resourceCulture);
            }
        }

        public static string ErhoehungText3b {
            get {
                return ResourceManager.GetString("ErhoehungText3b", resourceCulture);
            }
        }

        public static string ErhoehungText3c {
            get {
                return ResourceManager.GetString("ErhoehungText3c", resourceCulture);
            }
        }

        public static string FormgeboteAbsatz1 {
            get {
                return ResourceManager.GetString("FormgeboteAbsatz1", resourceCulture);
            }
        }

        public static string FormgeboteAbsatz2 {
            get {
                return ResourceManager.GetString("FormgeboteAbsatz2", resourceCulture);
            }
        }

        public static string GartenflacheText {
            get {
                return ResourceManager.GetString("GartenflacheText", resourceCulture);
            }
        }

        public static string GebrauchText1 {
            get {
                return ResourceManager.GetString("GebrauchText1", resourceCulture);
            }
        }

        public static string GebrauchText2 {
            get {
                return ResourceManager.GetString("GebrauchText2", resourceCulture);
            }
        }

        public static string GebrauchText3 {
            get {
                return ResourceManager.GetString("GebrauchText3", resourceCulture);
            }
        }

        public static string GebrauchText4 {
            get {
                return ResourceManager.GetString("GebrauchText4", resourceCulture);
            }
        }

        public static string GebrauchText5 {
            get {
                return ResourceManager.GetString("GebrauchText5", resourceCulture);
            }
        }

        public static string GebrauchText6 {
            get {
                return ResourceManager.GetString("GebrauchText6", resourceCulture);
            }
        }

        public static string GebrauchText7 {
            get {
                return ResourceManager.GetString("GebrauchText7", resourceCulture);
            }
        }

        public static string GebrauchUeberschrift {
            get {
                return ResourceManager.GetString("GebrauchUeberschrift", resourceCulture);
            }
        }

        public static string HeizkostenanteileText1 {
            get {
                return ResourceManager.GetString("HeizkostenanteileText1", resourceCulture);
            }
        }

        public static string HeizkostenanteileText1Angemessen_Teilanwendung {
            get {
                return ResourceManager.GetString("HeizkostenanteileText1Angemessen_Teilanwendung", resourceCulture);
            }
        }

        public static string HeizkostenanteileText1Angemessen_Vollausnahme {
            get {
                return ResourceManager.GetString("HeizkostenanteileText1Angemessen_Vollausnahme", resourceCulture);
            }
        }

        public static string HeizkostenanteileText2 {
            get {
                return ResourceManager.GetString("HeizkostenanteileText2", resourceCulture);
            }
        }

        public static string HeizkostenanteileText2_1 {
            get {
                return ResourceManager.GetString("HeizkostenanteileText2_1", resourceCulture);
            }
        }

        public static string HeizkostenanteileText2_2 {
            get {
                return ResourceManager.GetString("HeizkostenanteileText2_2", resourceCulture);
            }
        }

        public static string HeizkostenanteileText2_3 {
            get {
                return ResourceManager.GetString("HeizkostenanteileText2_3", resourceCulture);
            }
        }

        public static string HeizkostenanteileText2aAngemessen_Teilanwendung {
            get {
                return ResourceManager.GetString("HeizkostenanteileText2aAngemessen_Teilanwendung", resourceCulture);
            }
        }

        public static string HeizkostenanteileText2aAngemessen_Vollausnahme {
            get {
                return ResourceManager.GetString("HeizkostenanteileText2aAngemessen_Vollausnahme", resourceCulture);
            }
        }

        public static string HeizkostenanteileText2Angemessen_Teilanwendung {
            get {
                return ResourceManager.GetString("HeizkostenanteileText2Angemessen_Teilanwendung", resourceCulture);
            }
        }

        public static string HeizkostenanteileText2Angemessen_Vollausnahme {
            get {
                return ResourceManager.GetString("HeizkostenanteileText2Angemessen_Vollausnahme", resourceCulture);
            }
        }

        public static string HeizkostenanteileText3 {
            get {
                return ResourceManager.GetString("HeizkostenanteileText3", resourceCulture);
            }
        }

        public static string HeizkostenanteileText3_1 {
            get {
                return ResourceManager.GetString("HeizkostenanteileText3_1", resourceCulture);
            }
        }

        public static string HeizkostenanteileText3_2 {
            get {
                return ResourceManager.GetString("HeizkostenanteileText3_2", resourceCulture);
            }
        }

        public static string HeizkostenanteileText3_3 {
            get {
                return ResourceManager.GetString("HeizkostenanteileText3_3", resourceCulture);
            }
        }

        public static string HeizkostenanteileText4 {
            get {
                return ResourceManager.GetString("HeizkostenanteileText4", resourceCulture);
            }
        }

        public static string HeizkostenanteileText5a {
            get {
                return ResourceManager.GetString("HeizkostenanteileText5a", resourceCulture);
            }
        }

        public static string HeizkostenanteileText5b {
            get {
                return ResourceManager.GetString("HeizkostenanteileText5b", resourceCulture);
            }
        }

        public static string HeizkostenanteileText6a {
            get {
                return ResourceManager.GetString("HeizkostenanteileText6a", resourceCulture);
            }
        }

        public static string HeizkostenanteileText6b {
            get {
                return ResourceManager.GetString("HeizkostenanteileText6b", resourceCulture);
            }
        }

        public static string HeizkostenanteileText6c {
            get {
                return ResourceManager.GetString("HeizkostenanteileText6c", resourceCulture);
            }
        }

        public static string HeizkostenanteileText7 {
            get {
                return ResourceManager.GetString("HeizkostenanteileText7", resourceCulture);
            }
        }

        public static string HeizkostenanteileText8 {
            get {
                return ResourceManager.GetString("HeizkostenanteileText8", resourceCulture);
            }
        }

        public static string Index2026Text1Angemessen_Teilanwendung {
            get {
                return ResourceManager.GetString("Index2026Text1Angemessen_Teilanwendung", resourceCulture);
            }
        }

        public static string Index2026Text1Angemessen_Vollanwendung {
            get {
                return ResourceManager.GetString("Index2026Text1Angemessen_Vollanwendung", resourceCulture);
            }
        }

        public static string Index2026Text1Angemessen_Vollausnahme {
            get {
                return ResourceManager.GetString("Index2026Text1Angemessen_Vollausnahme", resourceCulture);
            }
        }

        public static string Index2026Text1Geschaeft {
            get {
                return ResourceManager.GetString("Index2026Text1Geschaeft", resourceCulture);
            }
        }

        public static string Index2026Text1KatD {
            get {
                return ResourceManager.GetString("Index2026Text1KatD", resourceCulture);
            }
        }

        public static string Index2026Text1Richtwert {
            get {
                return ResourceManager.GetString("Index2026Text1Richtwert", resourceCulture);
            }
        }

        public static string IndexAngemessen2Monate_Teilanwendung {
            get {
                return ResourceManager.GetString("IndexAngemessen2Monate_Teilanwendung", resourceCulture);
            }
        }

        public static string IndexAngemessen2Monate_Vollanwendung {
            get {
                return ResourceManager.GetString("IndexAngemessen2Monate_Vollanwendung", resourceCulture);
            }
        }

        public static string IndexAngemessen2Monate_Vollausnahme {
            get {
                return ResourceManager.GetString("IndexAngemessen2Monate_Vollausnahme", resourceCulture);
            }
        }

        public static string IndexAngemessenText1 {
            get {
                return ResourceManager.GetString("IndexAngemessenText1", resourceCulture);
            }
        }

        public static string IndexAngemessenText1_Teilanwendung {
            get {
                return ResourceManager.GetString("IndexAngemessenText1_Teilanwendung", resourceCulture);
            }
        }

        public static string IndexAngemessenText1_Vollausnahme {
            get {
                return ResourceManager.GetString("IndexAngemessenText1_Vollausnahme", resourceCulture);
            }
        }

        public static string IndexJul2023AngemessenText1_Teilanwendung {
            get {
                return ResourceManager.GetString("IndexJul2023AngemessenText1_Teilanwendung", resourceCulture);
            }
        }

        public static string IndexJul2023AngemessenText1_Vollanwendung {
            get {
                return ResourceManager.GetString("IndexJul2023AngemessenText1_Vollanwendung", resourceCulture);
            }
        }

        public static string IndexJul2023AngemessenText1_Vollausnahme {
            get {
                return ResourceManager.GetString("IndexJul2023AngemessenText1_Vollausnahme", resourceCulture);
            }
        }

        public static string IndexJul2023GeschaeftText1 {
            get {
                return ResourceManager.GetString("IndexJul2023GeschaeftText1", resourceCulture);
            }
        }

        public static string IndexJul2023KatDText {
            get {
                return ResourceManager.GetString("IndexJul2023KatDText", resourceCulture);
            }
        }

        public static string IndexJul2023RichtwertText1 {
            get {
                return ResourceManager.GetString("IndexJul2023RichtwertText1", resourceCulture);
            }
        }

        public static string IndexKatDText {
            get {
                return ResourceManager.GetString("IndexKatDText", resourceCulture);
            }
        }

        public static string IndexRichtwert2Monate {
            get {
                return ResourceManager.GetString("IndexRichtwert2Monate", resourceCulture);
            }
        }

        public static string IndexRichtwertText1 {
            get {
                return ResourceManager.GetString("IndexRichtwertText1", resourceCulture);
            }
        }

        public static string IndexRichtwertText2 {
            get {
                return ResourceManager.GetString("IndexRichtwertText2", resourceCulture);
            }
        }

        public static string KategorieText1 {
            get {
                return ResourceManager.GetString("KategorieText1", resourceCulture);
            }
        }

        public static string KategorieText2 {
            get {
                return ResourceManager.GetString("KategorieText2", resourceCulture);
            }
        }

        public static string KostenText1 {
            get {
                return ResourceManager.GetString("KostenText1", resourceCulture);
            }
        }

        public static string KostenText2 {
            get {
                return ResourceManager.GetString("KostenText2", resourceCulture);
            }
        }

        public static string KostenUeberschrift {
            get {
                return ResourceManager.GetString("KostenUeberschrift", resourceCulture);
            }
        }

        public static string MietgegenstandIst1Angemessen_Teilanwendung {
            get {
                return ResourceManager.GetString("MietgegenstandIst1Angemessen_Teilanwendung", resourceCulture);
            }
        }

        public static string MietgegenstandIst1Angemessen_Vollausnahme {
            get {
                return ResourceManager.GetString("MietgegenstandIst1Angemessen_Vollausnahme", resourceCulture);
            }
        }

        public static string MietgegenstandIst2aAngemessen_Teilanwendung {
            get {
                return ResourceManager.GetString("MietgegenstandIst2aAngemessen_Teilanwendung", resourceCulture);
            }
        }

        public static string MietgegenstandIst2aAngemessen_Vollausnahme {
            get {
                return ResourceManager.GetString("MietgegenstandIst2aAngemessen_Vollausnahme", resourceCulture);
            }
        }

        public static string MietgegenstandIst2bAngemessen_Teilanwendung {
            get {
                return ResourceManager.GetString("MietgegenstandIst2bAngemessen_Teilanwendung", resourceCulture);
            }
        }

        public static string MietgegenstandIst2bAngemessen_Vollausnahme {
            get {
                return ResourceManager.GetString("MietgegenstandIst2bAngemessen_Vollausnahme", resourceCulture);
            }
        }

        public static string MietgegenstandIst2cAngemessen_Teilanwendung {
            get {
                return ResourceManager.GetString("MietgegenstandIst2cAngemessen_Teilanwendung", resourceCulture);
            }
        }

        public static string MietgegenstandIst2cAngemessen_Vollausnahme {
            get {
                return ResourceManager.GetString("MietgegenstandIst2cAngemessen_Vollausnahme", resourceCulture);
            }
        }

        public static string MietgegenstandIst2dAngemessen_Teilanwendung {
            get {
                return ResourceManager.GetString("MietgegenstandIst2dAngemessen_Teilanwendung", resourceCulture);
            }
        }

        public static string MietgegenstandIst2dAngemessen_Vollausnahme {
            get {
                return ResourceManager.GetString("MietgegenstandIst2dAngemessen_Vollausnahme", resourceCulture);
            }
        }

        public static string MietgegenstandText1 {
            get {
                return ResourceManager.GetString("MietgegenstandText1", resourceCulture);
            }
        }

        public static string MietgegenstandText2a {
            get {
                return ResourceManager.GetString("MietgegenstandText2a", resourceCulture);
            }
        }

        public static string MietgegenstandText2b {
            get {
                return ResourceManager.GetString("MietgegenstandText2b", resourceCulture);
            }
        }

        public static string MietgegenstandText2c {
            get {
                return ResourceManager.GetString("MietgegenstandText2c", resourceCulture);
            }
        }

        public static string MietgegenstandText2d {
            get {
                return ResourceManager.GetString("MietgegenstandText2d", resourceCulture);
            }
        }

        public static string MietgegenstandUeberschrift {
            get {
                return ResourceManager.GetString("MietgegenstandUeberschrift", resourceCulture);
            }
        }

        public static string MietzinsAbsatz0Angemessen_Teilanwendung {
            get {
                return ResourceManager.GetString("MietzinsAbsatz0Angemessen_Teilanwendung", resourceCulture);
            }
        }

        public static string MietzinsAbsatz0Angemessen_Vollausnahme {
            get {
                return ResourceManager.GetString("MietzinsAbsatz0Angemessen_Vollausnahme", resourceCulture);
            }
        }

        public static string MietzinsAbsatz1 {
            get {
                return ResourceManager.GetString("MietzinsAbsatz1", resourceCulture);
            }
        }

        public static string MietzinsAbsatz2 {
            get {
                return ResourceManager.GetString("MietzinsAbsatz2", resourceCulture);
            }
        }

        public static string MietzinsAbsatz3 {
            get {
                return ResourceManager.GetString("MietzinsAbsatz3", resourceCulture);
            }
        }

        public static string MietzinsAbsatzCovid {
            get {
                return ResourceManager.GetString("MietzinsAbsatzCovid", resourceCulture);
            }
        }

        public static string MietzinsRichtwertText1a {
            get {
                return ResourceManager.GetString("MietzinsRichtwertText1a", resourceCulture);
            }
        }

        public static string MietzinsRichtwertText1b {
            get {
                return ResourceManager.GetString("MietzinsRichtwertText1b", resourceCulture);
            }
        }

        public static string MietzinsRichtwertText1c {
            get {
                return ResourceManager.GetString("MietzinsRichtwertText1c", resourceCulture);
            }
        }

        public static string MietzinsRichtwertText2a {
            get {
                return ResourceManager.GetString("MietzinsRichtwertText2a", resourceCulture);
            }
        }

        public static string MietzinsRichtwertText2b {
            get {
                return ResourceManager.GetString("MietzinsRichtwertText2b", resourceCulture);
            }
        }

        public static string MietzinsRichtwertText3 {
            get {
                return ResourceManager.GetString("MietzinsRichtwertText3", resourceCulture);
            }
        }

        public static string MietzinsRichtwertText4 {
            get {
                return ResourceManager.GetString("MietzinsRichtwertText4", resourceCulture);
            }
        }

        public static string MietzinsRichtwertZuschlag1 {
            get {
                return ResourceManager.GetString("MietzinsRichtwertZuschlag1", resourceCulture);
            }
        }

        public static string MietzinsRichtwertZuschlag2 {
            get {
                return ResourceManager.GetString("MietzinsRichtwertZuschlag2", resourceCulture);
            }
        }

        public static string MietzinsRichtwertZuschlag3 {
            get {
                return ResourceManager.GetString("MietzinsRichtwertZuschlag3", resourceCulture);
            }
        }

        public static string MietzinsRichtwertZuschlag4 {
            get {
                return ResourceManager.GetString("MietzinsRichtwertZuschlag4", resourceCulture);
            }
        }

        public static string MietzinsRichtwertZuschlag5 {
            get {
                return ResourceManager.GetString("MietzinsRichtwertZuschlag5", resourceCulture);
            }
        }

        public static string MietzinsRichtwertZuschlag6 {
            get {
                return ResourceManager.GetString("MietzinsRichtwertZuschlag6", resourceCulture);
            }
        }

        public static string MietzinsRichtwertZuschlag7 {
            get {
                return ResourceManager.GetString("MietzinsRichtwertZuschlag7", resourceCulture);
            }
        }

        public static string MietzinsRichtwertZuschlag8 {
            get {
                return ResourceManager.GetString("MietzinsRichtwertZuschlag8", resourceCulture);
            }
        }

        public static string MietzinsUeberschrift {
            get {
                return ResourceManager.GetString("MietzinsUeberschrift", resourceCulture);
            }
        }

        public static string NutzflaecheText1 {
            get {
                return ResourceManager.GetString("NutzflaecheText1", resourceCulture);
            }
        }

        public static string NutzflaecheText2 {
            get {
                return ResourceManager.GetString("NutzflaecheText2", resourceCulture);
            }
        }

        public static string SonstigeVereinbarungenAbsatz1 {
            get {
                return ResourceManager.GetString("SonstigeVereinbarungenAbsatz1", resourceCulture);
            }
        }

        public static string SonstigeVereinbarungenAbsatz2 {
            get {
                return ResourceManager.GetString("SonstigeVereinbarungenAbsatz2", resourceCulture);
            }
        }

        public static string SonstigeVereinbarungenAbsatz3 {
            get {
                return ResourceManager.GetString("SonstigeVereinbarungenAbsatz3", resourceCulture);
            }
        }

        public static string SonstigeVereinbarungenAbsatz4 {
            get {
                return ResourceManager.GetString("SonstigeVereinbarungenAbsatz4", resourceCulture);
            }
        }

        public static string SonstigeVereinbarungenAbsatz5 {
            get {
                return ResourceManager.GetString("SonstigeVereinbarungenAbsatz5", resourceCulture);
            }
        }

        public static string SonstigeVereinbarungenUeberschrift {
            get {
                return ResourceManager.GetString("SonstigeVereinbarungenUeberschrift", resourceCulture);
            }
        }

        public static string TitelLinks {
            get {
                return ResourceManager.GetString("TitelLinks", resourceCulture);
            }
        }

        public static string TitelMitteObenAngemessen {
            get {
                return ResourceManager.GetString("TitelMitteObenAngemessen", resourceCulture);
            }
        }

        public static string TitelMitteObenGeschaeft {
            get {
                return ResourceManager.GetString("TitelMitteObenGeschaeft", resourceCulture);
            }
        }

        public static string TitelMitteObenKatD {
            get {
                return ResourceManager.GetString("TitelMitteObenKatD", resourceCulture);
            }
        }

        public static string TitelMitteObenRichtwert {
            get {
                return ResourceManager.GetString("TitelMitteObenRichtwert", resourceCulture);
            }
        }

        public static string TitelMitteUntenAngemessen {
            get {
                return ResourceManager.GetString("TitelMitteUntenAngemessen", resourceCulture);
            }
        }

        public static string TitelMitteUntenAngemessen_Teilanwendung {
            get {
                return ResourceManager.GetString("TitelMitteUntenAngemessen_Teilanwendung", resourceCulture);
            }
        }

        public static string TitelMitteUntenAngemessen_Vollausnahme {
            get {
                return ResourceManager.GetString("TitelMitteUntenAngemessen_Vollausnahme", resourceCulture);
            }
        }

        public static string TitelMitteUntenGeschaeft {
            get {
                return ResourceManager.GetString("TitelMitteUntenGeschaeft", resourceCulture);
            }
        }

        public static string TitelMitteUntenKatD {
            get {
                return ResourceManager.GetString("TitelMitteUntenKatD", resourceCulture);
            }
        }

        public static string TitelMitteUntenRichtwert {
            get {
                return ResourceManager.GetString("TitelMitteUntenRichtwert", resourceCulture);
            }
        }

        public static string TitelPrefix {
            get {
                return ResourceManager.GetString("TitelPrefix", resourceCulture);
            }
        }

        public static string TitelRechtsTuernummer {
            get {
                return ResourceManager.GetString("TitelRechtsTuernummer", resourceCulture);
            }
        }

        public static string UnbefristetKuendigungsverzichtMieter {
            get {
                return ResourceManager.GetString("UnbefristetKuendigungsverzichtMieter", resourceCulture);
            }
        }

        public static string UnbefristetKuendigungsverzichtMieterJa1 {
            get {
                return ResourceManager.GetString("UnbefristetKuendigungsverzichtMieterJa1", resourceCulture);
            }
        }

        public static string UnbefristetKuendigungsverzichtMieterJa1b {
            get {
                return ResourceManager.GetString("UnbefristetKuendigungsverzichtMieterJa1b", resourceCulture);
            }
        }

        public static string UnbefristetKuendigungsverzichtMieterJa2 {
            get {
                return ResourceManager.GetString("UnbefristetKuendigungsverzichtMieterJa2", resourceCulture);
            }
        }

        public static string UnbefristetKuendigungsverzichtMieterNein {
            get {
                return ResourceManager.GetString("UnbefristetKuendigungsverzichtMieterNein", resourceCulture);
            }
        }

        public static string UnbefristetKuendigungsverzichtVermieter {
            get {
                return ResourceManager.GetString("UnbefristetKuendigungsverzichtVermieter", resourceCulture);
            }
        }

        public static string UnbefristetKuendigungsverzichtVermieterJa1 {
            get {
                return ResourceManager.GetString("UnbefristetKuendigungsverzichtVermieterJa1", resourceCulture);
            }
        }

        public static string UnbefristetKuendigungsverzichtVermieterJa2 {
            get {
                return ResourceManager.GetString("UnbefristetKuendigungsverzichtVermieterJa2", resourceCulture);
            }
        }

        public static string UnbefristetKuendigungsverzichtVermieterNein {
            get {
                return ResourceManager.GetString("UnbefristetKuendigungsverzichtVermieterNein", resourceCulture);
            }
        }

        public static string UnbefristetText1a {
            get {
                return ResourceManager.GetString("UnbefristetText1a", resourceCulture);
            }
        }

        public static string UnbefristetText1b {
            get {
                return ResourceManager.GetString("UnbefristetText1b", resourceCulture);
            }
        }

        public static string UnbefristetText2 {
            get {
                return ResourceManager.GetString("UnbefristetText2", resourceCulture);
            }
        }

        public static string UnbefristetText3a {
            get {
                return ResourceManager.GetString("UnbefristetText3a", resourceCulture);
            }
        }

        public static string UnbefristetText3b {
            get {
                return ResourceManager.GetString("UnbefristetText3b", resourceCulture);
            }
        }

        public static string UnbefristetText3c {
            get {
                return ResourceManager.GetString("UnbefristetText3c", resourceCulture);
            }
        }

        public static string UntervermietungText1 {
            get {
                return ResourceManager.GetString("UntervermietungText1", resourceCulture);
            }
        }

        public static string UntervermietungText1a {
            get {
                return ResourceManager.GetString("UntervermietungText1a", resourceCulture);
            }
        }

        public static string UntervermietungText1Angemessen_Teilanwendung {
            get {
                return ResourceManager.GetString("UntervermietungText1Angemessen_Teilanwendung", resourceCulture);
            }
        }

        public static string UntervermietungText1Angemessen_Vollausnahme {
            get {
                return ResourceManager.GetString("UntervermietungText1Angemessen_Vollausnahme", resourceCulture);
            }
        }

        public static string UntervermietungText1b {
            get {
                return ResourceManager.GetString("UntervermietungText1b", resourceCulture);
            }
        }

        public static string UntervermietungText1c {
            get {
                return ResourceManager.GetString("UntervermietungText1c", resourceCulture);
            }
        }

        public static string UntervermietungText1d {
            get {
                return ResourceManager.GetString("UntervermietungText1d", resourceCulture);
            }
        }

        public static string UntervermietungText2 {
            get {
                return ResourceManager.GetString("UntervermietungText2", resourceCulture);
            }
        }

        public static string UntervermietungText2Angemessen_Teilanwendung {
            get {
                return ResourceManager.GetString("UntervermietungText2Angemessen_Teilanwendung", resourceCulture);
            }
        }

        public static string UntervermietungText2Angemessen_Vollausnahme {
            get {
                return ResourceManager.GetString("UntervermietungText2Angemessen_Vollausnahme", resourceCulture);
            }
        }

        public static string UntervermietungUeberschrift {
            get {
                return ResourceManager.GetString("UntervermietungUeberschrift", resourceCulture);
            }
        }

        public static string VeraenderungText1 {
            get {
                return ResourceManager.GetString("VeraenderungText1", resourceCulture);
            }
        }

        public static string VeraenderungText2 {
            get {
                return ResourceManager.GetString("VeraenderungText2", resourceCulture);
            }
        }

        public static string VeraenderungText2Angemessen_Teilanwendung {
            get {
                return ResourceManager.GetString("VeraenderungText2Angemessen_Teilanwendung", resourceCulture);
            }
        }

        public static string VeraenderungText2Angemessen_Vollausnahme {
            get {
                return ResourceManager.GetString("VeraenderungText2Angemessen_Vollausnahme", resourceCulture);
            }
        }

        public static string VeraenderungText3 {
            get {
                return ResourceManager.GetString("VeraenderungText3", resourceCulture);
            }
        }

        public static string VeraenderungText4 {
            get {
                return ResourceManager.GetString("VeraenderungText4", resourceCulture);
            }
        }

        public static string VeraenderungUeberschrift {
            get {
                return ResourceManager.GetString("VeraenderungUeberschrift", resourceCulture);
            }
        }

        public static string VersicherungText1 {
            get {
                return ResourceManager.GetString("VersicherungText1", resourceCulture);
            }
        }

        public static string VersicherungText2 {
            get {
                return ResourceManager.GetString("VersicherungText2", resourceCulture);
            }
        }

        public static string VersicherungText3 {
            get {
                return ResourceManager.GetString("VersicherungText3", resourceCulture);
            }
        }

        public static string VersicherungText4a {
            get {
                return ResourceManager.GetString("VersicherungText4a", resourceCulture);
            }
        }

        public static string VersicherungText4b {
            get {
                return ResourceManager.GetString("VersicherungText4b", resourceCulture);
            }
        }

        public static string VersicherungText5 {
            get {
                return ResourceManager.GetString("VersicherungText5", resourceCulture);
            }
        }

        public static string VertragAufschreibungsnummer {
            get {
                return ResourceManager.GetString("VertragAufschreibungsnummer", resourceCulture);
            }
        }

        public static string VertragDatumUndUnterschrift {
            get {
                return ResourceManager.GetString("VertragDatumUndUnterschrift", resourceCulture);
            }
        }

        public static string VertragGebuehrenvermerk {
            get {
                return ResourceManager.GetString("VertragGebuehrenvermerk", resourceCulture);
            }
        }

        public static string VertragImmobilientreuhaender {
            get {
                return ResourceManager.GetString("VertragImmobilientreuhaender", resourceCulture);
            }
        }

        public static string VertragImmobilientreuhaenderGeschaeft {
            get {
                return ResourceManager.GetString("VertragImmobilientreuhaenderGeschaeft", resourceCulture);
            }
        }

        public static string VertragsdauerCovid19 {
            get {
                return ResourceManager.GetString("VertragsdauerCovid19", resourceCulture);
            }
        }

        public static string VertragsdauerCovid19Angemessen_Teilanwendung {
            get {
                return ResourceManager.GetString("VertragsdauerCovid19Angemessen_Teilanwendung", resourceCulture);
            }
        }

        public static string VertragsdauerCovid19Angemessen_Vollausnahme {
            get {
                return ResourceManager.GetString("VertragsdauerCovid19Angemessen_Vollausnahme", resourceCulture);
            }
        }

        public static string VertragsdauerUeberschrift {
            get {
                return ResourceManager.GetString("VertragsdauerUeberschrift", resourceCulture);
            }
        }

        public static string VertragSelbstberechneteGebuehr {
            get {
                return ResourceManager.GetString("VertragSelbstberechneteGebuehr", resourceCulture);
            }
        }

        public static string VertragsparteienAlsVermieter {
            get {
                return ResourceManager.GetString("VertragsparteienAlsVermieter", resourceCulture);
            }
        }

        public static string VertragsparteienDerzeitigeAnschrift {
            get {
                return ResourceManager.GetString("VertragsparteienDerzeitigeAnschrift", resourceCulture);
            }
        }

        public static string VertragsparteienMieterAngemessen {
            get {
                return ResourceManager.GetString("VertragsparteienMieterAngemessen", resourceCulture);
            }
        }

        public static string VertragsparteienMieterGeschaeft {
            get {
                return ResourceManager.GetString("VertragsparteienMieterGeschaeft", resourceCulture);
            }
        }

        public static string VertragsparteienMieterKatD {
            get {
                return ResourceManager.GetString("VertragsparteienMieterKatD", resourceCulture);
            }
        }

        public static string VertragsparteienMieterRichtwert {
            get {
                return ResourceManager.GetString("VertragsparteienMieterRichtwert", resourceCulture);
            }
        }

        public static string VertragsparteienMietvertragGeschlossen {
            get {
                return ResourceManager.GetString("VertragsparteienMietvertragGeschlossen", resourceCulture);
            }
        }

        public static string VertragsparteienVertretenDurch {
            get {
                return ResourceManager.GetString("VertragsparteienVertretenDurch", resourceCulture);
            }
        }

        public static string VertragsparteienZwischen {
            get {
                return ResourceManager.GetString("VertragsparteienZwischen", resourceCulture);
            }
        }

        public static string VerwendungszweckAngemessen_TeilanawendungText1 {
            get {
                return ResourceManager.GetString("VerwendungszweckAngemessen_TeilanawendungText1", resourceCulture);
            }
        }

        public static string VerwendungszweckAngemessen_VollausnahnmeText1 {
            get {
                return ResourceManager.GetString("VerwendungszweckAngemessen_VollausnahnmeText1", resourceCulture);
            }
        }

        public static string VerwendungszweckAngemessen_VollausnahnmeText2 {
            get {
                return ResourceManager.GetString("VerwendungszweckAngemessen_VollausnahnmeText2", resourceCulture);
            }
        }

        public static string VerwendungszweckGeschaeftText1a {
            get {
                return ResourceManager.GetString("VerwendungszweckGeschaeftText1a", resourceCulture);
            }
        }

        public static string VerwendungszweckGeschaeftText1b {
            get {
                return ResourceManager.GetString("VerwendungszweckGeschaeftText1b", resourceCulture);
            }
        }

        public static string VerwendungszwecksGeschaeftText2 {
            get {
                return ResourceManager.GetString("VerwendungszwecksGeschaeftText2", resourceCulture);
            }
        }

        public static string VerwendungszweckText1 {
            get {
                return ResourceManager.GetString("VerwendungszweckText1", resourceCulture);
            }
        }

        public static string VorzeitigeKuendigungMieterText2a {
            get {
                return ResourceManager.GetString("VorzeitigeKuendigungMieterText2a", resourceCulture);
            }
        }

        public static string VorzeitigeKuendigungMieterText2b {
            get {
                return ResourceManager.GetString("VorzeitigeKuendigungMieterText2b", resourceCulture);
            }
        }

        public static string VorzeitigeKuendigungMieterText2c {
            get {
                return ResourceManager.GetString("VorzeitigeKuendigungMieterText2c", resourceCulture);
            }
        }

        public static string VorzeitigeKuendigungText1 {
            get {
                return ResourceManager.GetString("VorzeitigeKuendigungText1", resourceCulture);
            }
        }

        public static string VorzeitigeKuendigungText3 {
            get {
                return ResourceManager.GetString("VorzeitigeKuendigungText3", resourceCulture);
            }
        }

        public static string VorzeitigeKuendigungVermieterText2a {
            get {
                return ResourceManager.GetString("VorzeitigeKuendigungVermieterText2a", resourceCulture);
            }
        }

        public static string VorzeitigeKuendigungVermieterText2b {
            get {
                return ResourceManager.GetString("VorzeitigeKuendigungVermieterText2b", resourceCulture);
            }
        }

        public static string VorzeitigeKuendigungVermieterText2c {
            get {
                return ResourceManager.GetString("VorzeitigeKuendigungVermieterText2c", resourceCulture);
            }
        }

        public static string WartungText1 {
            get {
                return ResourceManager.GetString("WartungText1", resourceCulture);
            }
        }

        public static string WartungText1Angemessen_Teilanwendung {
            get {
                return ResourceManager.GetString("WartungText1Angemessen_Teilanwendung", resourceCulture);
            }
        }

        public static string WartungText1Angemessen_Vollausnahme {
            get {
                return ResourceManager.GetString("WartungText1Angemessen_Vollausnahme", resourceCulture);
            }
        }

        public static string WartungText2 {
            get {
                return ResourceManager.GetString("WartungText2", resourceCulture);
            }
        }

        public static string WartungText2Angemessen_Teilanwendung {
            get {
                return ResourceManager.GetString("WartungText2Angemessen_Teilanwendung", resourceCulture);
            }
        }

        public static string WartungText2Angemessen_Vollausnahme {
            get {
                return ResourceManager.GetString("WartungText2Angemessen_Vollausnahme", resourceCulture);
            }
        }

        public static string WartungText3 {
            get {
                return ResourceManager.GetString("WartungText3", resourceCulture);
            }
        }

        public static string WartungText3Angemessen_Teilanwendung {
            get {
                return ResourceManager.GetString("WartungText3Angemessen_Teilanwendung", resourceCulture);
            }
        }

        public static string WartungText3Angemessen_Vollausnahme {
            get {
                return ResourceManager.GetString("WartungText3Angemessen_Vollausnahme", resourceCulture);
            }
        }

        public static string WartungText4 {
            get {
                return ResourceManager.GetString("WartungText4", resourceCulture);
            }
        }

        public static string WartungText4Angemessen_Teilanwendung {
            get {
                return ResourceManager.GetString("WartungText4Angemessen_Teilanwendung", resourceCulture);
            }
        }

        public static string WartungText4Angemessen_Vollausnahme {
            get {
                return ResourceManager.GetString("WartungText4Angemessen_Vollausnahme", resourceCulture);
            }
        }

        public static string WartungText5 {
            get {
                return ResourceManager.GetString("WartungText5", resourceCulture);
            }
        }

        public static string WartungText5Angemessen_Teilanwendung {
            get {
                return ResourceManager.GetString("WartungText5Angemessen_Teilanwendung", resourceCulture);
            }
        }

        public static string WartungText5Angemessen_Vollausnahme {
            get {
                return ResourceManager.GetString("WartungText5Angemessen_Vollausnahme", resourceCulture);
            }
        }

        public static string WartungUeberschrift {
            get {
                return ResourceManager.GetString("WartungUeberschrift", resourceCulture);
            }
        }

        public static string ZusaetzlicherKuendigungsgrund {
            get {
                return ResourceManager.GetString("ZusaetzlicherKuendigungsgrund", resourceCulture);
            }
        }
    }
}
