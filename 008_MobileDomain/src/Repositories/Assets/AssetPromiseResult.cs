/*
 * Promise results carrying a single asset or a set of assets. The constructors taking assets
 * always mark success. The bool constructors set only the outcome and leave Asset or Assets null,
 * as for new AssetPromiseResult(false).
 */
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using System.Collections.Generic;

namespace Mobile.Domain.Repositories.Assets
{
    public class AssetPromiseResult : PromiseResult
    {
        public AssetPromiseResult(IAsset asset)
            : this(true)
        {
            Asset = asset;
        }

        public AssetPromiseResult(bool succeed)
            : base(succeed)
        {
        }

        public IAsset Asset { get; }
    }

    public class MultiAssetPromiseResult : PromiseResult
    {
        /// <summary>
        /// Because of params, a call with no arguments still succeeds and yields an empty array.
        /// </summary>
        public MultiAssetPromiseResult(params IAsset[] assets)
            : this(true)
        {
            Assets = assets;
        }

        public MultiAssetPromiseResult(bool succeed)
            : base(succeed)
        {
        }

        public IEnumerable<IAsset> Assets { get; }
    }
}
