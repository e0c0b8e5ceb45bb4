/*
 * Disposable provider of a minimum-commission asset, with Ready and NotReady events.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Symbols;
using System;

namespace Mobile.Domain.Assets
{
  public interface IMinCommissionAssetProvider : IReadyStatusProviderExtended, IDisposable
  {
    IAsset Asset { get; }
  }
}
