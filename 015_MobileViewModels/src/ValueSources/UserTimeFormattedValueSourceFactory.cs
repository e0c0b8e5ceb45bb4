/*
 * Exported factory that passes its two shared services into each new formatted-time source for a
 * given UTC instant. Every call creates a fresh source with its own inner time source and listener
 * registration, so callers dispose what Create returns.
 */
using Core.Container;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Services.UserTimeOffset;

namespace Mobile.ViewModels.ValueSources;

[Export(typeof(IUserTimeFormattedValueSourceFactory))]
public class UserTimeFormattedValueSourceFactory : IUserTimeFormattedValueSourceFactory
{
    private readonly IUserOffsetPostfixService _userOffsetPostfixService;
    
    private readonly IUserOffsetTimeValueSourceFactory _userOffsetTimeValueSourceFactory;
    
    public UserTimeFormattedValueSourceFactory(
        IUserOffsetTimeValueSourceFactory userOffsetTimeValueSourceFactory,
        IUserOffsetPostfixService userOffsetPostfixService)
    {
        _userOffsetTimeValueSourceFactory = userOffsetTimeValueSourceFactory;
        _userOffsetPostfixService = userOffsetPostfixService;
    }

    public IValueSourcePerDependency<string> Create(DateTime utcDateTime)
    {
        return new UserTimeFormattedValueSource(utcDateTime, _userOffsetTimeValueSourceFactory, _userOffsetPostfixService);
    }
}
