 
/*
 * A futures settings record whose two base values are both null.
 */
namespace Mobile.Domain.Symbols 
{ 
  public record EmptySymbolFuturesSettings() : SymbolFuturesSettingsBase(null, null); 
} 
