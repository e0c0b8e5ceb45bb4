/*
 * Base for custom in-app event handlers that stamps every event with the current user id before
 * handing it to the log event service.
 */
using System.Collections.Generic;
using Mobile.Domain.Connection;

namespace Mobile.Infrastructure.Analytic.CustomInAppEvents.EventHandlers
{
    public abstract class CustomInAppEventHandlerBase : ICustomInAppEventHandler
    {
        private readonly ICIdMainConnectionStatusProvider _cIdMainConnectionStatusProvider;
        private readonly ILogEventService _logEventService;

        protected CustomInAppEventHandlerBase(ILogEventService logEventService, ICIdMainConnectionStatusProvider cIdMainConnectionStatusProvider)
        {
            _logEventService = logEventService;
            _cIdMainConnectionStatusProvider = cIdMainConnectionStatusProvider;
        }

        protected void LogEvent(string eventName, Dictionary<string, string> eventData)
        {
            // Writes into the caller's dictionary and overwrites any "userId" entry it already
            // holds.
            eventData["userId"] = GetUserId();
            _logEventService.LogEvent(eventName, eventData);
        }

        private string GetUserId()
        {
            // Falls back to "unknown" when no user is logged in.
            return _cIdMainConnectionStatusProvider.LoggedInUser?.UserId.ToString() ?? "unknown";
        }
    }
}
