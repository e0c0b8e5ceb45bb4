/*
 * Holds asset data that is set once in the constructor and read through getters, with the id and
 * display name read through the wrapped IAssetInfo, plus a helper for checking a currency code.
 */
using System;
using System.Diagnostics;

namespace Mobile.Domain.Symbols
{
    [DebuggerDisplay("Name: {Name}")]
    public class Asset : IAsset
    {
        public const string JPY = "JPY";

        public Asset(
            IAssetInfo info,
            string name,
            string calendarAlias,
            string description,
            AssetType assetType,
            bool isDepositAsset,
            bool isDepositable,
            bool isMajor)
        {
            Info = info;
            Name = name;
            CalendarAlias = calendarAlias;
            Description = description;
            AssetType = assetType;
            IsDepositAsset = isDepositAsset;
            IsDepositable = isDepositable;
            IsMajor = isMajor;
        }

        public const string USD = "USD";
        public const string EUR = "EUR";
        public const string GBP = "GBP";

        public long AssetId => Info.Id;

        public IAssetInfo Info { get; }

        public string Name { get; }

        public string CalendarAlias { get; }

        /// <summary>
        /// Falls back to Name when CalendarAlias is null or empty; for example, alias "" and name
        /// "USD" gives "USD".
        /// </summary>
        public string CalendarAliasOrName => string.IsNullOrEmpty(CalendarAlias) ? Name : CalendarAlias;

        public string Description { get; }

        public AssetType AssetType { get; }

        public bool IsDepositAsset { get; }

        public bool IsDepositable { get; }

        /// <summary>
        /// Comes from Info rather than from Name, so the two can differ.
        /// </summary>
        public string DisplayName => Info.DisplayName;

        public bool IsMajor { get; }

        public static bool IsJPY(string asset)
        {
            // Ordinal, case-insensitive comparison against the constant, so "jpy" matches and a
            // null argument returns false.
            return JPY.Equals(asset, StringComparison.OrdinalIgnoreCase);
        }
    }
}
