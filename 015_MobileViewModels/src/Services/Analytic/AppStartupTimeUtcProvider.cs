/*
 * Records the app startup time in UTC once. The first call to UpdateStartupUtcTimeIfNeeded stores
 * the local time service's UTC now, and later calls leave it unchanged. Until that first call,
 * StartupTime holds default(DateTime).
 */
using System;
using Core.Container;
using Mobile.Domain.Time;

namespace Mobile.ViewModels.Services.Analytic
{
	[Export(typeof(IAppStartupTimeUtcProvider), typeof(IAppStartupTimeUtcHandler))]
	public sealed class AppStartupTimeUtcProvider : IAppStartupTimeUtcHandler, IAppStartupTimeUtcProvider
	{
		private readonly ILocalTimeService _localTimeService;
		private bool _isInitialized;

		public AppStartupTimeUtcProvider(ILocalTimeService localTimeService)
		{
			_localTimeService = localTimeService;
		}

		public DateTime StartupTime { get; private set; }

		void IAppStartupTimeUtcHandler.UpdateStartupUtcTimeIfNeeded()
		{
			if (_isInitialized)
			{
				return;
			}

			_isInitialized = true;
			StartupTime = _localTimeService.LocalUtcNow;
		}
	}
}
