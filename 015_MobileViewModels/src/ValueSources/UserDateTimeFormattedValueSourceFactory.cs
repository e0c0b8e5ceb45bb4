/*
 * Singleton factory for formatted user-time sources, returned either as the raw per-dependency
 * source or wrapped by ToThreadSafeViewModel. CreateViewModel goes through Create, so both paths
 * build the same source over the shared offset factory.
 */
using Core.Container;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.ValueSources.Threading;
using System;

namespace Mobile.ViewModels.ValueSources;

[Export(InstanceKind.Singleton, typeof(IUserDateTimeFormattedValueSourceFactory))]
public class UserDateTimeFormattedValueSourceFactory(IUserOffsetTimeValueSourceFactory userOffsetTimeValueSourceFactory)
    : IUserDateTimeFormattedValueSourceFactory
{
    private readonly IUserOffsetTimeValueSourceFactory _userOffsetTimeValueSourceFactory = userOffsetTimeValueSourceFactory;

    public IValueSourcePerDependency<string> Create(DateTime utcDateTime) => new UserDateTimeFormattedValueSource(utcDateTime, _userOffsetTimeValueSourceFactory);

    public IThreadSafeValueSourceViewModel<string> CreateViewModel(DateTime utcDateTime) => Create(utcDateTime).ToThreadSafeViewModel();
}
