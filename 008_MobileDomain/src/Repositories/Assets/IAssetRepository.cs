/*
 * Looks up assets asynchronously by numeric id or by name, each lookup returning a promise. A
 * synchronous check tells whether an asset object is present.
 */
using System.Threading;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;

namespace Mobile.Domain.Repositories.Assets
{
    public interface IAssetRepository : IReadyStatusProviderExtended
    {        
        IPromise<AssetPromiseResult> GetAssetByIdAsync(long assetId, CancellationToken token);
        /// <summary>
        /// Unlike the id lookup, the token here is optional and defaults to CancellationToken.None,
        /// so callers may leave it out.
        /// </summary>
        IPromise<AssetPromiseResult> GetAssetByNameAsync(string assetName, CancellationToken token = default);
        bool Contains(IAsset asset);
    }
}
