/*
 * Readiness-reporting provider of a USD asset that may be null.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Symbols;

namespace Mobile.Domain.Assets
{
  public interface IUsdAssetProvider : IReadyStatusProviderExtended
  {
    IAsset? UsdAsset { get; }
  }
}
