using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Symbols.DailyChange
{
    /// <summary>
    /// The daily change of the symbol in the current symbol context.
    /// </summary>
    public interface IDailyChangeValueSource : IValueSource<Domain.Symbols.PriceDeviation?>
    {
    }
}
