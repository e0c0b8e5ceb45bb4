/*
 * Adds to the deposit asset provider contract a setter that chooses the deposit asset by its long
 * id.
 */
using Mobile.Domain.Assets.DepositAsset;

namespace Mobile.Infrastructure.Server.Repositories.Assets
{
    public interface IManagedDepositAssetProvider : IDepositAssetProvider
    {
        void SetDepositAssetId(long assetId);
    }
}
