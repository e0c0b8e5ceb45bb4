/*
 * Implements the Facebook app-events logger interface with empty methods, so sending a
 * registration event, logging an event and disposing all do nothing.
 */
using System.Collections.Generic;
using Mobile.Domain.CId;
using Mobile.ViewModels.Services.Analytic;

namespace Mobile.Droid.miriNex.Infrastructure.FacebookServices.AppEvents
{
	public class DummyFacebookAppEventsLogger : IFacebookAppEventsLogger
	{
		public void SendRegistrationEvent(CIdAccountRegistrationMethod registrationMethod)
		{

		}

		public void LogEvent(string eventName, Dictionary<string, string> data)
		{

		}

		public void Dispose()
		{

		}
	}
}
