/*
 * Keeps the analytic service's identity in step with the stored push token. The constructor
 * subscribes to token changes first and then sends once right away. Each send passes the token
 * through Identify under one fixed property key. The last sent token is remembered, and Dispose
 * removes the subscription.
 */
using System;
using System.Collections.Generic;
using Mobile.Domain.Analytic;
using Mobile.Infrastructure.Analytic.Monitors;
using Mobile.Infrastructure.Pushes.Token.Holder;
using Core.Container;

namespace Mobile.Droid.Infrastructure.Analytic.Monitors
{
	/// <summary>
	/// Hands the device's push token to the analytic service: once at start when a token is
	/// already stored, then on every change of it.
	/// </summary>
	[Export(InstanceKind.Singleton, typeof(IAnalyticServiceDeviceTokenSender))]
	public class DroidAnalyticServiceDeviceTokenSender : IAnalyticServiceDeviceTokenSender, IDisposable
	{
		public const string DeviceTokenPropertyName = "android_device_token";

		private readonly IAnalyticService _analyticService;
		private readonly IPushTokenPersistenceService _pushTokenPersistenceService;
		private string _sentToken;

		public DroidAnalyticServiceDeviceTokenSender(IAnalyticService analyticService, IPushTokenPersistenceService pushTokenPersistenceService)
		{
			_analyticService = analyticService;
			_pushTokenPersistenceService = pushTokenPersistenceService;

			_pushTokenPersistenceService.TokenChanged += SendToken;
			SendToken();
		}

		private void SendToken()
		{
			var token = _pushTokenPersistenceService.Token;
			// A null or empty token is skipped, and so is one equal to the last sent. For example,
			// two change events reporting the same token call Identify once.
			if (string.IsNullOrEmpty(token) || token == _sentToken)
			{
				return;
			}

			_sentToken = token;
			_analyticService.Identify(new Dictionary<string, object> { { DeviceTokenPropertyName, token } });
		}

		public void Dispose()
		{
			_pushTokenPersistenceService.TokenChanged -= SendToken;
		}
	}
}
