/*
 * A lightweight symbol description built from constructor values and later overwritten field by
 * field from another ILightSymbol through Update. The persistence id is derived from the name and
 * the optional unified id at construction. Update copies the other symbol's persistence id instead
 * of deriving it again.
 */
using System.Diagnostics; 
 
namespace Mobile.Domain.Symbols 
{ 
  [DebuggerDisplay("{Name}, {Id}")] 
  public class LightSymbol : ILightSymbol 
  { 
    public LightSymbol(long id, string name, string description, bool enabled, bool isInPopularMarkets, decimal sortingNumber, 
                       string tags, ISymbolCategory symbolCategory, int? unifiedId, IAsset baseAsset, IAsset quoteAsset) 
    { 
      Name = name; 
      Id = id; 
      Description = description; 
      IsEnabled = enabled; 
      IsInPopularMarkets = isInPopularMarkets; 
      SortingNumber = sortingNumber; 
      Tags = tags; 
      SymbolCategory = symbolCategory; 
      BaseAsset = baseAsset; 
      QuoteAsset = quoteAsset; 
      PersistenceId = new SymbolPersistenceId(name, unifiedId); 
    } 
 
    public SymbolPersistenceId PersistenceId { get; private set; } 
 
    public string Name { get; private set; } 
 
    public long Id { get; private set; } 
 
    public string Description { get; private set; } 
 
    public bool IsEnabled { get; private set; } 
 
    public bool IsInPopularMarkets { get; private set; } 
 
    public decimal SortingNumber { get; private set; } 
 
    public string Tags { get; private set; } 
 
    public ISymbolCategory SymbolCategory { get; private set; } 
 
    /// <summary>
    /// The base and quote assets are set only in the constructor, so Update leaves them as they
    /// were.
    /// </summary>
    public IAsset BaseAsset { get; } 
 
    public IAsset QuoteAsset { get; } 
 
    /// <summary>
    /// Read through the current category, so it follows any change made by Update; a null category
    /// makes this throw.
    /// </summary>
    public IAssetClass AssetClass => SymbolCategory.AssetClass; 
 
    public void Update(ILightSymbol newSymbol) 
    { 
      Name = newSymbol.Name; 
      // The id is overwritten too, so the instance takes on the other symbol's identity.
      Id = newSymbol.Id; 
      Description = newSymbol.Description; 
      IsEnabled = newSymbol.IsEnabled; 
      IsInPopularMarkets = newSymbol.IsInPopularMarkets; 
      SortingNumber = newSymbol.SortingNumber; 
      Tags = newSymbol.Tags; 
      SymbolCategory = newSymbol.SymbolCategory; 
      PersistenceId = newSymbol.PersistenceId; 
    } 
  } 
} 
