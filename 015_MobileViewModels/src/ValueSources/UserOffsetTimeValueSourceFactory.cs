/*
 * Singleton factory that creates UserOffsettedTimeValueSource instances over the shared
 * IUserTimeOffsetService, either raw or wrapped by ToThreadSafeViewModel. A null input is passed
 * through and gives a source whose value stays null.
 */
using Core.Container;
using Mobile.Domain.User;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.ValueSources.Threading;
using System;

namespace Mobile.ViewModels.ValueSources;

[Export(InstanceKind.Singleton, typeof(IUserOffsetTimeValueSourceFactory))]
public class UserOffsetTimeValueSourceFactory(IUserTimeOffsetService userTimeOffsetService)
    : IUserOffsetTimeValueSourceFactory
{
    private readonly IUserTimeOffsetService _userTimeOffsetService = userTimeOffsetService;

    public IThreadSafeValueSourceViewModel<DateTime?> CreateViewModel(DateTime? utcDateTime)
        => CreateValueSource(utcDateTime).ToThreadSafeViewModel();

    public IValueSourcePerDependency<DateTime?> CreateValueSource(DateTime? utcDateTime) =>
        new UserOffsettedTimeValueSource(utcDateTime, _userTimeOffsetService);
}
