/*
 * Lightweight symbol shape with an id, name, persistence id, description, flags, sorting number,
 * tags, category, asset class, and base and quote assets.
 */
namespace Mobile.Domain.Symbols
{
    public interface ILightSymbol
    {
        long Id { get; }
        string Name { get; }
        SymbolPersistenceId PersistenceId { get; }
        string Description { get; }
        bool IsEnabled { get; }
        bool IsInPopularMarkets { get; }
        decimal SortingNumber { get; }
        string Tags { get; }
        ISymbolCategory SymbolCategory { get; }
        IAssetClass AssetClass { get; }
        IAsset BaseAsset { get; }
        IAsset QuoteAsset { get; }

        /// <summary>
        /// Update receives a whole other ILightSymbol rather than individual fields.
        /// </summary>
        void Update(ILightSymbol newSymbol);
    }
}
