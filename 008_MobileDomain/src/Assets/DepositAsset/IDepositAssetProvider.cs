/*
 * Readiness-reporting provider of a deposit asset that may be null.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Symbols;

#nullable enable
namespace Mobile.Domain.Assets.DepositAsset
{
  public interface IDepositAssetProvider : IReadyStatusProviderExtended
  {
    IAsset? DepositAsset { get; }
  }
}
