/*
 * Adds a flag test for QuoteType and a spot-quote provider that passes requests straight to the
 * symbol without shifting prices.
 */
using System; 
using Core.Container; 
using Mobile.Domain.Extensions; 
 
namespace Mobile.Domain.Symbols 
{ 
  public static class QuoteTypeExtensions 
  { 
    public static bool HasBitFlag(this QuoteType quoteType, QuoteType other) 
    { 
      // True only when every bit of other is set, so a combined value needs all of its flags.
      return (quoteType & other) == other; 
    } 
  } 
 
  [Export(typeof(IShiftedQuotesProvider))] 
  public class SimpleShiftedQuotesProvider : IShiftedQuotesProvider 
  { 
    public Quotes.Quote? GetSpotQuote(ISymbol symbol, SpotPriceType spotPriceType) => symbol.GetSpotQuote(spotPriceType); 
 
    public bool HasSpotQuote(ISymbol symbol, SpotPriceType spotPriceType) 
    { 
      switch (spotPriceType) 
      { 
        case SpotPriceType.Bid: 
          return symbol.IsBidReceived; 
        case SpotPriceType.Ask: 
          return symbol.IsAskReceived; 
        default: 
          // Only Bid and Ask are handled; any other value throws.
          throw new ArgumentOutOfRangeException(nameof(spotPriceType), spotPriceType, null); 
      } 
    } 
  } 
} 
