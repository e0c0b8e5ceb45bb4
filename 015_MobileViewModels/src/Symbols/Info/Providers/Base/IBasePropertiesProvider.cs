/*
 * A symbol properties provider contract that adds no members of its own.
 */
using System.Collections.Generic;

namespace Mobile.ViewModels.Symbols.Info.Providers.Base
{
    public interface IBasePropertiesProvider : ISymbolPropertiesProvider
    {
    }
}
