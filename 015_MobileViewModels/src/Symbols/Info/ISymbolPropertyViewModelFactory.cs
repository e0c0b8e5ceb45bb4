using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Symbols.Info
{
    public interface ISymbolPropertyViewModelFactory
    {
        /// <summary>
        /// The row takes ownership of both sources and disposes those that are disposable.
        /// </summary>
        ISymbolPropertyViewModel Create(IValueSource<string> headerValueSource, IValueSource<string> valueValueSource);
    }
}
