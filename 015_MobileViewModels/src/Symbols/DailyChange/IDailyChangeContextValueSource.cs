/*
 * A value source of a nullable PriceDeviation for the daily change context.
 */
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Symbols.DailyChange
{
    public interface IDailyChangeContextValueSource : IValueSource<Domain.Symbols.PriceDeviation?>
    {
    }
}
