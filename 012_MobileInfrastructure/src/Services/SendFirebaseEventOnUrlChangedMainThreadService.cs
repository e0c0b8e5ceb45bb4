/*
 * Reads an eventName query parameter from a URL and logs it as an analytics event. Nothing happens
 * when the build configuration disables analytics or when the URL is null. Any exception raised
 * while parsing or sending is caught and logged, so it never reaches the caller.
 */
using System;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Application.Configuration;
using Mobile.Infrastructure.Analytic.CustomInAppEvents;
using Mobile.Infrastructure.Http;

namespace Mobile.Infrastructure.Services
{
	[Export(typeof(ISendFirebaseEventOnUrlChangedMainThreadService))]
	public class SendFirebaseEventOnUrlChangedMainThreadService : ISendFirebaseEventOnUrlChangedMainThreadService
	{
		private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(SendFirebaseEventOnUrlChangedMainThreadService));
		
		private const string KeyToSend = "eventName";

		private readonly IBuildConfiguration _buildConfiguration;
		private readonly IFirebaseAnalyticsService _firebaseAnalyticsService;

		public SendFirebaseEventOnUrlChangedMainThreadService(IBuildConfiguration buildConfiguration, IFirebaseAnalyticsService firebaseAnalyticsService)
		{
			_buildConfiguration = buildConfiguration;
			_firebaseAnalyticsService = firebaseAnalyticsService;
		}

		public void SendIfNeeded(string urlAbsoluteString)
		{
			if (!_buildConfiguration.SendFirebaseAnalytics)
			{
				return;
			}

			if (urlAbsoluteString == null) return;

			TryToSendEvent(urlAbsoluteString);
		}

		private void TryToSendEvent(string urlAbsoluteString)
		{
			try
			{
				// new Uri throws on a relative or malformed string, and that exception lands in
				// the catch below together with any query-parsing error.
				var queryString = PclHttpUtility.ParseQueryString(new Uri(urlAbsoluteString));
				if (queryString.ContainsKey(KeyToSend))
				{
					var eventName = queryString[KeyToSend];

					_logger.Info("Sending firebase event: {0}", eventName);

					_firebaseAnalyticsService.LogEvent(eventName, new());
				}
			}
			catch (Exception exc)
			{
				_logger.Info(exc);
				_logger.DevError("Exception during sending firebase event");
			}
		}
	}
}
