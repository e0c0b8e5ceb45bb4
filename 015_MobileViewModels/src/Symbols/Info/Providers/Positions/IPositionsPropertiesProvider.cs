/*
 * A symbol properties provider contract for positions, adding no members.
 */
using System.Collections.Generic;

namespace Mobile.ViewModels.Symbols.Info.Providers.Positions
{
    public interface IPositionsPropertiesProvider : ISymbolPropertiesProvider
    {
    }
}
