using System.Collections.Generic;
using Mobile.Infrastructure.Analytic.CustomInAppEvents;

namespace Mobile.Droid.miriNex.Infrastructure.FirebaseServices
{
	/// <summary>
	/// This build sends nothing to Firebase Analytics (SendFirebaseAnalytics is off): events are dropped.
	/// </summary>
	public class DummyFirebaseAnalyticsService : IFirebaseAnalyticsService
	{
		public void LogEvent(string eventName, Dictionary<string, string> data)
		{

		}
	}
}
