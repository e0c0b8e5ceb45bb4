using System.Collections.Generic;
using Mobile.Domain.Services;

namespace Mobile.Droid.miriNex.Infrastructure.Amplitude
{
	/// <summary>
	/// This build sends nothing to Amplitude (IsAmplitudeAnalyticsEnabled is off): events and identities are
	/// dropped.
	/// </summary>
	public class DummyAmplitudeAnalyticsService : IAmplitudeAnalyticsService
	{
		public void LogEvent(string eventType, Dictionary<string, string> eventProperties = null)
		{

		}

		public void Identify(string userId)
		{

		}

		public void Reset()
		{

		}
	}
}
