namespace Mobile.LocalizedStrings {
    public partial class MobileStrings {

        /// <summary>
        ///   Looks up a localized string similar to New Order.
        /// </summary>
        public static string CreateOrderPageTitle {
            get {
                return ResourceManager.GetString("CreateOrderPageTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to New Order.
        /// </summary>
        public static string NewOrderButtonTitle {
            get {
                return ResourceManager.GetString("NewOrderButtonTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Swap long.
        /// </summary>
        public static string SwapLong {
            get {
                return ResourceManager.GetString("SwapLong", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Swap short.
        /// </summary>
        public static string SwapShort {
            get {
                return ResourceManager.GetString("SwapShort", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Market info.
        /// </summary>
        public static string SymbolInfo {
            get {
                return ResourceManager.GetString("SymbolInfo", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Market.
        /// </summary>
        public static string Symbol {
            get {
                return ResourceManager.GetString("Symbol", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Current quantity.
        /// </summary>
        public static string CurrentQuantity {
            get {
                return ResourceManager.GetString("CurrentQuantity", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Quantity.
        /// </summary>
        public static string Quantity {
            get {
                return ResourceManager.GetString("Quantity", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to REQUESTED VOLUME.
        /// </summary>
        public static string RequestedVolume {
            get {
                return ResourceManager.GetString("RequestedVolume", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to OPENING VOLUME.
        /// </summary>
        public static string OpeningVolume {
            get {
                return ResourceManager.GetString("OpeningVolume", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to FILLED VOLUME.
        /// </summary>
        public static string FilledVolume {
            get {
                return ResourceManager.GetString("FilledVolume", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Stop loss distance.
        /// </summary>
        public static string StopLossDistancePips {
            get {
                return ResourceManager.GetString("StopLossDistancePips", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Take profit distance.
        /// </summary>
        public static string LanmeTorDistancePips {
            get {
                return ResourceManager.GetString("LanmeTorDistancePips", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Position P&amp;L.
        /// </summary>
        public static string PositionProfitTitle {
            get {
                return ResourceManager.GetString("PositionProfitTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Profile management agreement.
        /// </summary>
        public static string ProfileManagementAgreement {
            get {
                return ResourceManager.GetString("ProfileManagementAgreement", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Copy trading is not available for shared accounts..
        /// </summary>
        public static string CopyTradingIsNotAvailableForSharedAccounts {
            get {
                return ResourceManager.GetString("CopyTradingIsNotAvailableForSharedAccounts", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Equity.
        /// </summary>
        public static string Equity {
            get {
                return ResourceManager.GetString("Equity", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Available funds.
        /// </summary>
        public static string AvailableFunds {
            get {
                return ResourceManager.GetString("AvailableFunds", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Enjoying the app?.
        /// </summary>
        public static string PromptReview_Title {
            get {
                return ResourceManager.GetString("PromptReview_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Your last trade made {0} USD. Would you rate the app in the store?.
        /// </summary>
        public static string PromptReview_Content_0 {
            get {
                return ResourceManager.GetString("PromptReview_Content_0", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Rate.
        /// </summary>
        public static string PromptReview_Rate {
            get {
                return ResourceManager.GetString("PromptReview_Rate", resourceCulture);
            }
        }

    }
}
