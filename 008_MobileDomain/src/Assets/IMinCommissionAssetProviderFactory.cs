/*
 * Creates a minimum-commission asset provider for one symbol context.
 */
using Mobile.Domain.Context;

namespace Mobile.Domain.Assets
{
  public interface IMinCommissionAssetProviderFactory
  {
    IMinCommissionAssetProvider Create(ISymbolContext symbolContext);
  }
}
