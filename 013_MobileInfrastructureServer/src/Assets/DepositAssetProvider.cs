/*
 * Tracks the asset of the current account's deposit currency. A change of account and a change of
 * the asset repository's readiness both rerun Update. Update clears the asset and readiness unless
 * the held asset already matches the currency, then looks the currency up by name. A version
 * counter means only the latest lookup's answer is kept.
 */
using Core.Container;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Repositories.Assets;
using Mobile.Domain.Symbols;
using Mobile.Domain.User;

#nullable enable
namespace Mobile.Infrastructure.Server.Assets;

/// <summary>
/// The asset of the current trading account's deposit currency, looked up by name once the account's assets are
/// known. Ready while it is known; a change of account makes it unknown until the new one is found.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IDepositAssetProvider))]
public sealed class DepositAssetProvider : ReadyStatusProviderBase, IDepositAssetProvider, IDisposable
{
    private readonly ICurrentTraderAccountProvider _currentTraderAccountProvider;
    private readonly IAssetRepository _assetRepository;
    /// <summary>
    /// Every Update increments this; a lookup's answer counts only if no Update has run since that
    /// lookup started.
    /// </summary>
    private int _version;

    public DepositAssetProvider(ICurrentTraderAccountProvider currentTraderAccountProvider, IAssetRepository assetRepository)
    {
        _currentTraderAccountProvider = currentTraderAccountProvider;
        _assetRepository = assetRepository;
        _currentTraderAccountProvider.CurrentTraderAccountChanged += Update;
        _assetRepository.IsReadyChanged += Update;
        Update();
    }

    public IAsset? DepositAsset { get; private set; }

    private void Update()
    {
        var version = ++_version;
        var currency = _currentTraderAccountProvider.CurrentTraderAccount?.DepositCurrency;
        // When the new account has the same currency as the held asset, for example switching
        // between two USD accounts, the asset and readiness stay as they are.
        if (DepositAsset != null && DepositAsset.Name == currency)
        {
            return;
        }

        DepositAsset = null;
        IsReady = false;
        // With no deposit currency, or before the assets are loaded, the provider stays not ready
        // until a later Update.
        if (string.IsNullOrEmpty(currency) || !_assetRepository.IsReady)
        {
            return;
        }

        _assetRepository.GetAssetByNameAsync(currency).Completed += result =>
        {
            // A stale answer, for example one from version 3 arriving after Update has made the
            // version 4, is ignored, as is a failed lookup.
            if (version != _version || !result.Succeed)
            {
                return;
            }

            DepositAsset = result.Asset;
            IsReady = true;
        };
    }

    public void Dispose()
    {
        _currentTraderAccountProvider.CurrentTraderAccountChanged -= Update;
        _assetRepository.IsReadyChanged -= Update;
    }
}
