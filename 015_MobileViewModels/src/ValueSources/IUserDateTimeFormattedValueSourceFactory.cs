/*
 * Formats a UTC date-time for the user, either as a per-dependency value source or wrapped in a
 * thread-safe view model.
 */
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.ValueSources.Threading;
using System;

namespace Mobile.ViewModels.ValueSources;

public interface IUserDateTimeFormattedValueSourceFactory
{
    IValueSourcePerDependency<string> Create(DateTime utcDateTime);
    IThreadSafeValueSourceViewModel<string> CreateViewModel(DateTime utcDateTime);
}
