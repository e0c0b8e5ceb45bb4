/*
 * Converts an asset type from the copy-trading protocol messages into the domain asset type used
 * by the rest of the app, member by member, with no fallback value.
 */
using System;
using Core.Protobuf.JavaMirror.Messages;
using Mobile.Domain.Symbols;

namespace Mobile.Infrastructure.Server.Repositories.Positions
{
    /// <summary>
    /// The copy-trading service's asset classes map one to one onto the app's.
    /// </summary>
    public static class ProtoCHAssetTypeExtensions
    {
        /// <summary>
        /// Any unlisted value, including a number cast to the enum that names no member, throws
        /// ArgumentOutOfRangeException carrying that value rather than mapping to Other.
        /// </summary>
        public static AssetType ToDomain(this ProtoCHAssetType assetType) => assetType switch
        {
            ProtoCHAssetType.Currency => AssetType.Currency,
            ProtoCHAssetType.Metals => AssetType.Metals,
            ProtoCHAssetType.Indices => AssetType.Indices,
            ProtoCHAssetType.Commodity => AssetType.Commodity,
            ProtoCHAssetType.Stock => AssetType.Stock,
            ProtoCHAssetType.Strategies => AssetType.Strategies,
            ProtoCHAssetType.Crypto => AssetType.Crypto,
            ProtoCHAssetType.Other => AssetType.Other,
            _ => throw new ArgumentOutOfRangeException(nameof(assetType), assetType, null),
        };
    }
}
