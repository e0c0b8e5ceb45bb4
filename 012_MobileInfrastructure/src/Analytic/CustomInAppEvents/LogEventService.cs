/*
 * Sends each analytics event to every sink that the build configuration enables: Firebase,
 * Facebook and Amplitude, in that order. The same name and dictionary instance go to each enabled
 * sink.
 */
using System;
using System.Collections.Generic;
using Core.Container;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Services;
using Mobile.ViewModels.Services.Analytic;

namespace Mobile.Infrastructure.Analytic.CustomInAppEvents
{
    [Export(typeof(ILogEventService))]
    public class LogEventService : ILogEventService
    {
        private readonly IBuildConfiguration _buildConfiguration;
        private readonly IFirebaseAnalyticsService _firebaseAnalyticsService;
        private readonly IFacebookAppEventsLogger _facebookAppEventsLogger;
        private readonly IAmplitudeAnalyticsService _amplitudeAnalyticsService;

        public LogEventService(IBuildConfiguration buildConfiguration, IFirebaseAnalyticsService firebaseAnalyticsService, IFacebookAppEventsLogger facebookAppEventsLogger, IAmplitudeAnalyticsService amplitudeAnalyticsService)
        {
            _buildConfiguration = buildConfiguration;

            // Refuses construction when all three sinks are disabled, so resolving this service
            // fails instead of producing a logger that sends nothing.
            if (_buildConfiguration is { SendFirebaseAnalytics: false, SendFacebookAnalytics: false, IsAmplitudeAnalyticsEnabled: false })
            {
                throw new InvalidOperationException($"{GetType().FullName} cannot be resolved!");
            }

            _firebaseAnalyticsService = firebaseAnalyticsService;
            _facebookAppEventsLogger = facebookAppEventsLogger;
            _amplitudeAnalyticsService = amplitudeAnalyticsService;
        }

        /// <summary>
        /// The configuration flags are read on every call, not cached, so each event goes to the
        /// sinks that are enabled at that moment.
        /// </summary>
        public void LogEvent(string eventName, Dictionary<string, string> data)
        {
            if (_buildConfiguration.SendFirebaseAnalytics)
            {
                _firebaseAnalyticsService.LogEvent(eventName, data);
            }

            if (_buildConfiguration.SendFacebookAnalytics)
            {
                _facebookAppEventsLogger.LogEvent(eventName, data);
            }

            if (_buildConfiguration.IsAmplitudeAnalyticsEnabled)
            {
                _amplitudeAnalyticsService.LogEvent(eventName, data);
            }
        }
    }
}
