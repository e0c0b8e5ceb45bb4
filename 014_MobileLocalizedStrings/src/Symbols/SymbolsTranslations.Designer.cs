namespace Mobile.LocalizedStrings.Symbols {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class SymbolsTranslations {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal SymbolsTranslations() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Mobile.LocalizedStrings.Symbols.SymbolsTranslations", typeof(SymbolsTranslations).Assembly);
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

        public static string AEX {
            get {
                return ResourceManager.GetString("AEX", resourceCulture);
            }
        }

        public static string ASX200 {
            get {
                return ResourceManager.GetString("ASX200", resourceCulture);
            }
        }

        public static string AUD {
            get {
                return ResourceManager.GetString("AUD", resourceCulture);
            }
        }

        public static string AUDCAD {
            get {
                return ResourceManager.GetString("AUDCAD", resourceCulture);
            }
        }

        public static string AUDCHF {
            get {
                return ResourceManager.GetString("AUDCHF", resourceCulture);
            }
        }

        public static string AUDJPY {
            get {
                return ResourceManager.GetString("AUDJPY", resourceCulture);
            }
        }

        public static string AUDNZD {
            get {
                return ResourceManager.GetString("AUDNZD", resourceCulture);
            }
        }

        public static string AUDUSD {
            get {
                return ResourceManager.GetString("AUDUSD", resourceCulture);
            }
        }

        public static string CAC40 {
            get {
                return ResourceManager.GetString("CAC40", resourceCulture);
            }
        }

        public static string CAD {
            get {
                return ResourceManager.GetString("CAD", resourceCulture);
            }
        }

        public static string CADCHF {
            get {
                return ResourceManager.GetString("CADCHF", resourceCulture);
            }
        }

        public static string CADJPY {
            get {
                return ResourceManager.GetString("CADJPY", resourceCulture);
            }
        }

        public static string CHF {
            get {
                return ResourceManager.GetString("CHF", resourceCulture);
            }
        }

        public static string CHFJPY {
            get {
                return ResourceManager.GetString("CHFJPY", resourceCulture);
            }
        }

        public static string CNH {
            get {
                return ResourceManager.GetString("CNH", resourceCulture);
            }
        }

        public static string CZK {
            get {
                return ResourceManager.GetString("CZK", resourceCulture);
            }
        }

        public static string DJIA {
            get {
                return ResourceManager.GetString("DJIA", resourceCulture);
            }
        }

        public static string DKK {
            get {
                return ResourceManager.GetString("DKK", resourceCulture);
            }
        }

        public static string EUR {
            get {
                return ResourceManager.GetString("EUR", resourceCulture);
            }
        }

        public static string EURAUD {
            get {
                return ResourceManager.GetString("EURAUD", resourceCulture);
            }
        }

        public static string EURCAD {
            get {
                return ResourceManager.GetString("EURCAD", resourceCulture);
            }
        }

        public static string EURCHF {
            get {
                return ResourceManager.GetString("EURCHF", resourceCulture);
            }
        }

        public static string EURCZK {
            get {
                return ResourceManager.GetString("EURCZK", resourceCulture);
            }
        }

        public static string EURDKK {
            get {
                return ResourceManager.GetString("EURDKK", resourceCulture);
            }
        }

        public static string EURGBP {
            get {
                return ResourceManager.GetString("EURGBP", resourceCulture);
            }
        }

        public static string EURHKD {
            get {
                return ResourceManager.GetString("EURHKD", resourceCulture);
            }
        }

        public static string EURHUF {
            get {
                return ResourceManager.GetString("EURHUF", resourceCulture);
            }
        }

        public static string EURJPY {
            get {
                return ResourceManager.GetString("EURJPY", resourceCulture);
            }
        }

        public static string EURMXN {
            get {
                return ResourceManager.GetString("EURMXN", resourceCulture);
            }
        }

        public static string EURNOK {
            get {
                return ResourceManager.GetString("EURNOK", resourceCulture);
            }
        }

        public static string EURNZD {
            get {
                return ResourceManager.GetString("EURNZD", resourceCulture);
            }
        }

        public static string EURPLN {
            get {
                return ResourceManager.GetString("EURPLN", resourceCulture);
            }
        }

        public static string EURRUB {
            get {
                return ResourceManager.GetString("EURRUB", resourceCulture);
            }
        }

        public static string EURSEK {
            get {
                return ResourceManager.GetString("EURSEK", resourceCulture);
            }
        }

        public static string EURTRY {
            get {
                return ResourceManager.GetString("EURTRY", resourceCulture);
            }
        }

        public static string EURUSD {
            get {
                return ResourceManager.GetString("EURUSD", resourceCulture);
            }
        }

        public static string EURZAR {
            get {
                return ResourceManager.GetString("EURZAR", resourceCulture);
            }
        }

        public static string FDAX {
            get {
                return ResourceManager.GetString("FDAX", resourceCulture);
            }
        }

        public static string FESX {
            get {
                return ResourceManager.GetString("FESX", resourceCulture);
            }
        }

        public static string FTSE_MIB {
            get {
                return ResourceManager.GetString("FTSE_MIB", resourceCulture);
            }
        }

        public static string FTSE100 {
            get {
                return ResourceManager.GetString("FTSE100", resourceCulture);
            }
        }

        public static string GBP {
            get {
                return ResourceManager.GetString("GBP", resourceCulture);
            }
        }

        public static string GBPAUD {
            get {
                return ResourceManager.GetString("GBPAUD", resourceCulture);
            }
        }

        public static string GBPCAD {
            get {
                return ResourceManager.GetString("GBPCAD", resourceCulture);
            }
        }

        public static string GBPCHF {
            get {
                return ResourceManager.GetString("GBPCHF", resourceCulture);
            }
        }

        public static string GBPJPY {
            get {
                return ResourceManager.GetString("GBPJPY", resourceCulture);
            }
        }

        public static string GBPNOK {
            get {
                return ResourceManager.GetString("GBPNOK", resourceCulture);
            }
        }

        public static string GBPNZD {
            get {
                return ResourceManager.GetString("GBPNZD", resourceCulture);
            }
        }

        public static string GBPSGD {
            get {
                return ResourceManager.GetString("GBPSGD", resourceCulture);
            }
        }

        public static string GBPUSD {
            get {
                return ResourceManager.GetString("GBPUSD", resourceCulture);
            }
        }

        public static string GBPZAR {
            get {
                return ResourceManager.GetString("GBPZAR", resourceCulture);
            }
        }

        public static string HKD {
            get {
                return ResourceManager.GetString("HKD", resourceCulture);
            }
        }

        public static string HSI50 {
            get {
                return ResourceManager.GetString("HSI50", resourceCulture);
            }
        }

        public static string HUF {
            get {
                return ResourceManager.GetString("HUF", resourceCulture);
            }
        }

        public static string IBEX {
            get {
                return ResourceManager.GetString("IBEX", resourceCulture);
            }
        }

        public static string INR {
            get {
                return ResourceManager.GetString("INR", resourceCulture);
            }
        }

        public static string JPY {
            get {
                return ResourceManager.GetString("JPY", resourceCulture);
            }
        }

        public static string KRW {
            get {
                return ResourceManager.GetString("KRW", resourceCulture);
            }
        }

        public static string KRWINR {
            get {
                return ResourceManager.GetString("KRWINR", resourceCulture);
            }
        }

        public static string MXN {
            get {
                return ResourceManager.GetString("MXN", resourceCulture);
            }
        }

        public static string NASDAQ {
            get {
                return ResourceManager.GetString("NASDAQ", resourceCulture);
            }
        }

        public static string NIY225 {
            get {
                return ResourceManager.GetString("NIY225", resourceCulture);
            }
        }

        public static string NOK {
            get {
                return ResourceManager.GetString("NOK", resourceCulture);
            }
        }

        public static string NZD {
            get {
                return ResourceManager.GetString("NZD", resourceCulture);
            }
        }

        public static string NZDCAD {
            get {
                return ResourceManager.GetString("NZDCAD", resourceCulture);
            }
        }

        public static string NZDCHF {
            get {
                return ResourceManager.GetString("NZDCHF", resourceCulture);
            }
        }

        public static string NZDJPY {
            get {
                return ResourceManager.GetString("NZDJPY", resourceCulture);
            }
        }

        public static string NZDSGD {
            get {
                return ResourceManager.GetString("NZDSGD", resourceCulture);
            }
        }

        public static string NZDUSD {
            get {
                return ResourceManager.GetString("NZDUSD", resourceCulture);
            }
        }

        public static string PLN {
            get {
                return ResourceManager.GetString("PLN", resourceCulture);
            }
        }

        public static string RTY2000 {
            get {
                return ResourceManager.GetString("RTY2000", resourceCulture);
            }
        }

        public static string RUB {
            get {
                return ResourceManager.GetString("RUB", resourceCulture);
            }
        }

        public static string SEK {
            get {
                return ResourceManager.GetString("SEK", resourceCulture);
            }
        }

        public static string SGD {
            get {
                return ResourceManager.GetString("SGD", resourceCulture);
            }
        }

        public static string SGDJPY {
            get {
                return ResourceManager.GetString("SGDJPY", resourceCulture);
            }
        }

        public static string SMI {
            get {
                return ResourceManager.GetString("SMI", resourceCulture);
            }
        }

        public static string SP500 {
            get {
                return ResourceManager.GetString("SP500", resourceCulture);
            }
        }

        public static string TRY {
            get {
                return ResourceManager.GetString("TRY", resourceCulture);
            }
        }

        public static string USD {
            get {
                return ResourceManager.GetString("USD", resourceCulture);
            }
        }

        public static string USDCAD {
            get {
                return ResourceManager.GetString("USDCAD", resourceCulture);
            }
        }

        public static string USDCHF {
            get {
                return ResourceManager.GetString("USDCHF", resourceCulture);
            }
        }

        public static string USDCNH {
            get {
                return ResourceManager.GetString("USDCNH", resourceCulture);
            }
        }

        public static string USDCZK {
            get {
                return ResourceManager.GetString("USDCZK", resourceCulture);
            }
        }

        public static string USDDKK {
            get {
                return ResourceManager.GetString("USDDKK", resourceCulture);
            }
        }

        public static string USDHKD {
            get {
                return ResourceManager.GetString("USDHKD", resourceCulture);
            }
        }

        public static string USDHUF {
            get {
                return ResourceManager.GetString("USDHUF", resourceCulture);
            }
        }

        public static string USDJPY {
            get {
                return ResourceManager.GetString("USDJPY", resourceCulture);
            }
        }

        public static string USDMXN {
            get {
                return ResourceManager.GetString("USDMXN", resourceCulture);
            }
        }

        public static string USDNOK {
            get {
                return ResourceManager.GetString("USDNOK", resourceCulture);
            }
        }

        public static string USDPLN {
            get {
                return ResourceManager.GetString("USDPLN", resourceCulture);
            }
        }

        public static string USDRUB {
            get {
                return ResourceManager.GetString("USDRUB", resourceCulture);
            }
        }

        public static string USDSEK {
            get {
                return ResourceManager.GetString("USDSEK", resourceCulture);
            }
        }

        public static string USDSGD {
            get {
                return ResourceManager.GetString("USDSGD", resourceCulture);
            }
        }

        public static string USDTRY {
            get {
                return ResourceManager.GetString("USDTRY", resourceCulture);
            }
        }

        public static string USDZAR {
            get {
                return ResourceManager.GetString("USDZAR", resourceCulture);
            }
        }

        public static string WIG20 {
            get {
                return ResourceManager.GetString("WIG20", resourceCulture);
            }
        }

        public static string XAG {
            get {
                return ResourceManager.GetString("XAG", resourceCulture);
            }
        }

        public static string XAGUSD {
            get {
                return ResourceManager.GetString("XAGUSD", resourceCulture);
            }
        }

        public static string XAU {
            get {
                return ResourceManager.GetString("XAU", resourceCulture);
            }
        }

        public static string XAUUSD {
            get {
                return ResourceManager.GetString("XAUUSD", resourceCulture);
            }
        }

        public static string ZAR {
            get {
                return ResourceManager.GetString("ZAR", resourceCulture);
            }
        }
    }
}
