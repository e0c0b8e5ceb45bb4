/*
 * Formats a nullable percentage with at most two decimals and a percent sign, so 12.5 gives
 * "12.5%". Null stays null.
 */
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.ValueSources.Profit;

public partial class FormatAsPercentsValueSource : ValueSourcePerDependency<string>
{
    private readonly IValueSourcePerDependency<decimal?> _percentsValueSource;

    protected override string CalculateValue()
    {
        var percents = _percentsValueSource.Value;

        return percents is null ? null : $"{percents.Value:0.##}%";
    }
}
