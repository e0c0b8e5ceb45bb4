/*
 * A nullable quote value source created per dependency. The trade quotes view model uses one per
 * side.
 */
using System.Diagnostics.CodeAnalysis;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Symbols.Vwap.ValueSources.ContextWrappers
{
    public interface IVwapQuoteValueSourceContextAwareWrapper : IValueSourcePerDependency<Quote?>
    {
    }
}
