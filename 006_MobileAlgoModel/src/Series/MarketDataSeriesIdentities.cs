/*
 * Fixed display names for market series, plus identity strings formed by appending a fixed suffix
 * to each name. Every identity is a compile-time constant, so declaring IsRealBidIdentity before
 * IsRealBidName still works.
 */
using System.Collections.Generic;

namespace Mobile.AlgoModel.Series
{
    public static class MarketDataSeriesIdentities
    {
        public const string OpenName = "Open";
        /// <summary>
        /// The identity is the name followed directly by the suffix with no separator, so it begins
        /// with "Open".
        /// </summary>
        public const string OpenIdentity = OpenName + "F2D7E41F-4DE3-4CFE-B6EC-74E8C7E6D5A5";

        public const string HighName = "High";
        public const string HighIdentity = HighName + "F609D765-8A08-43F3-81FE-0C6BD5FA95EF";

        public const string LowName = "Low";
        public const string LowIdentity = LowName + "BC5961DF-2634-4040-BB9A-AD0067205984";

        public const string CloseName = "Close";
        public const string CloseIdentity = CloseName + "B65C52E1-F7C0-4E62-9C94-5BA8E8F0FCEF";

        public const string AskName = "Ask";
        public const string AskIdentity = AskName + "5FF1CD15-1E0D-4714-9021-B37260989919";

        public const string TickVolumeName = "Tick Volume";
        public const string TickVolumeIdentity = TickVolumeName + "E710B654-8E28-42ED-95B9-98B04388D934";

        public const string IsRealBidIdentity = IsRealBidName + "95F45B0A-AF1C-4E82-AD0A-BDF640064DD4";
        public const string IsRealBidName = "IsRealBid";

        public const string IsRealAskIdentity = IsRealAskName + "0C48706E-790A-441F-8473-7CEC86FBD563";
        public const string IsRealAskName = "IsRealAsk";

        /// <summary>
        /// Holds five identities: Ask, IsRealBid and IsRealAsk are not included.
        /// </summary>
        public static readonly IEnumerable<string> AllIdentities = new[] { OpenIdentity, HighIdentity, LowIdentity, CloseIdentity, TickVolumeIdentity };
    }
}
