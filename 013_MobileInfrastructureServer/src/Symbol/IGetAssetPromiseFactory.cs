/*
 * Creates promises that fetch several assets by ids or by names, passed as params arrays; reports
 * ready status.
 */
using Mobile.Domain.Promises;
using Mobile.Domain.Repositories.Assets;
using Mobile.Domain.Application.Ready;

namespace Mobile.Infrastructure.Server.Symbol;

public interface IGetAssetPromiseFactory : IReadyStatusProvider
{
	IPromise<MultiAssetPromiseResult> Create(params long[] assetIds);
	IPromise<MultiAssetPromiseResult> Create(params string[] assetNames);
}
