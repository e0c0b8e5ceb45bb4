/*
 * A disposable symbol properties provider contract for swap rows.
 */
using System;

namespace Mobile.ViewModels.Symbols.Info.Providers.Swap
{
    public interface ISwapPropertiesProvider : IDisposable, ISymbolPropertiesProvider
    {
    }
}
