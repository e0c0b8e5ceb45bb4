/*
 * Per-dependency value source of the digits info for a symbol.
 */
using Mobile.Domain.Symbols;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Controls.Base;

public interface IDigitsInfoValueSource : IValueSourcePerDependency<DigitsInfo>
{
}
