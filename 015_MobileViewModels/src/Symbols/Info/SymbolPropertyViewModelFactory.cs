/*
 * Creates a SymbolPropertyViewModel from a header source and a value source; each call returns a
 * new instance that takes over disposal of both sources.
 */
using Core.Container;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Symbols.Info
{
    [Export(typeof(ISymbolPropertyViewModelFactory))]
    public class SymbolPropertyViewModelFactory : ISymbolPropertyViewModelFactory
    {
        public ISymbolPropertyViewModel Create(IValueSource<string> headerValueSource, IValueSource<string> valueValueSource)
        {
            return new SymbolPropertyViewModel(headerValueSource, valueValueSource);
        }
    }
}
