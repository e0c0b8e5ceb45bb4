/*
 * Promise result that pairs the success flag with the exchanger produced by a create-exchanger
 * request.
 */
using Mobile.Domain.Promises;

namespace Mobile.Domain.Symbols.Exchangers;

public sealed class CreateExchangerResult : PromiseResult
{
    public CreateExchangerResult(bool succeed, IAssetExchanger assetExchanger)
        : base(succeed)
    {
        AssetExchanger = assetExchanger;
    }

    public IAssetExchanger AssetExchanger { get; }
}
