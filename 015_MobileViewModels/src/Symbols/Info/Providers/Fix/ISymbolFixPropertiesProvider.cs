/*
 * A disposable symbol properties provider contract with no extra members.
 */
using System.Collections.Generic;

namespace Mobile.ViewModels.Symbols.Info.Providers.Fix
{
    public interface ISymbolFixPropertiesProvider : IDisposable, ISymbolPropertiesProvider
    {
    }
}
