/*
 * Logs a registration event for a given registration method, and named events carrying a
 * string-to-string data dictionary.
 */
using Mobile.Domain.CId;
using System.Collections.Generic;

namespace Mobile.ViewModels.Services.Analytic
{
    public interface IFacebookAppEventsLogger
    {
        void SendRegistrationEvent(CIdAccountRegistrationMethod registrationMethod);
        void LogEvent(string eventName, Dictionary<string, string> data);
    }
}
