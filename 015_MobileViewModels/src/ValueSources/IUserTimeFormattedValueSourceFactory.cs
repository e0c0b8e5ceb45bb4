/*
 * Formats a UTC date-time as the user's time in a per-dependency source.
 */
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.ValueSources;

public interface IUserTimeFormattedValueSourceFactory
{
    IValueSourcePerDependency<string> Create(DateTime utcDateTime);
}
