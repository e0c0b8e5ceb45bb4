/*
 * Starts loading assets by name or by id and raises Loaded with the resulting assets; exposes
 * extended ready status.
 */
using System;
using System.Collections.Generic;
using Mobile.Domain.Symbols;
using Mobile.Domain.Application.Ready;

namespace Mobile.Infrastructure.Server.Symbol
{
    public interface IAssetLoader : IReadyStatusProviderExtended
    {
        void StartToLoad(string assetName);
        void StartToLoad(long assetId);

        event Action<IEnumerable<IAsset>> Loaded;
    }
}
