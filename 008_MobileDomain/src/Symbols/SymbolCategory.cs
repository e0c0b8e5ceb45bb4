/*
 * Holds a symbol category's id, owning asset class and DOM flag as fixed values, while Argb,
 * expansion, default flag, name and sort order stay settable after construction.
 */
using Core.Tools.System;

namespace Mobile.Domain.Symbols
{
    /// <summary>
    /// A category of symbols within an asset class, as shown in the symbol lists.
    /// </summary>
    public class SymbolCategory : ISymbolCategory
    {
        public SymbolCategory(long id, IAssetClass assetClass, string name = "", bool isDomEnabled = false)
        {
            Id = id;
            AssetClass = assetClass;
            // An explicit null name becomes empty; later assignments through the setter are not
            // normalized.
            Name = name ?? string.Empty;
            IsDomEnabled = isDomEnabled;
        }

        public long Id { get; }

        public IAssetClass AssetClass { get; }

        public Argb Argb { get; set; }

        public bool Expanded { get; set; }

        public bool IsDefault { get; set; }

        public string Name { get; set; }

        public int SortingNumber { get; set; }

        public bool IsDomEnabled { get; }

        public override string ToString() => $"{Id}: {Name}";
    }
}
