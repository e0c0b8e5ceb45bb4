/*
 * Analytics facade that logs events with optional string properties, identifies a user and resets
 * identity.
 */
using System.Collections.Generic;

namespace Mobile.Domain.Services
{
    public interface IAmplitudeAnalyticsService
    {
        /// <summary>
        /// eventProperties defaults to null, so calls may omit properties entirely.
        /// </summary>
        void LogEvent(string eventType, Dictionary<string,string> eventProperties = null);
        void Identify(string userId);
        void Reset();
    }
}
