using System;
using System.Collections.Generic;

namespace Mobile.ViewModels.Symbols.Info.Providers
{
    /// <summary>
    /// A block of rows of a symbol's details. Each read of Properties creates new rows, owned by
    /// the reader; PropertiesChanged tells that the rows should be read again.
    /// </summary>
    public interface ISymbolPropertiesProvider : IDisposable
    {
        IEnumerable<ISymbolPropertyViewModel> Properties { get; }

        event Action PropertiesChanged;
    }
}
