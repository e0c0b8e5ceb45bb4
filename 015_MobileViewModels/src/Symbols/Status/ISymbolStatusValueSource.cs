using Mobile.Domain.Symbols.SymbolStatus;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Symbols.Status
{
    /// <summary>
    /// The status of the symbol held by a symbol context. It follows the context: when the context
    /// switches to another symbol, the value becomes that symbol's status and Invalidated is raised.
    /// </summary>
    public interface ISymbolStatusValueSource : IValueSourcePerDependency<ISymbolStatus>
    {
    }
}
