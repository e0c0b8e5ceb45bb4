/*
 * Builds a new PushParser for each push's data. Every parser shares the single time offset service
 * held by this singleton factory.
 */
using Core.Container;
using Mobile.Domain.User;

namespace Mobile.Infrastructure.Pushes.Messages.Notifications;

[Export(InstanceKind.Singleton, typeof(IPushParserFactory))]
public class PushParserFactory : IPushParserFactory
{
    private readonly IUserTimeOffsetService _timeService;

    public PushParserFactory(IUserTimeOffsetService timeService)
    {
        _timeService = timeService;
    }

    public IPushParser Create(IPushData pushData)
    {
        return new PushParser(pushData, _timeService);
    }
}
