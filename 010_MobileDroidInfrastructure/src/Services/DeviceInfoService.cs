/*
 * Exposes the device idiom from an injected provider and logs that provider's message once, during
 * construction.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Droid.ViewModels.Main.ScreenOrientation;

namespace Mobile.Droid.Infrastructure.Services
{
	[Export(InstanceKind.Singleton,
		typeof(IDeviceInfoService))]
	public class DeviceInfoService : IDeviceInfoService
	{
		private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(DeviceInfoService));

		private readonly IDeviceIdiomProvider _deviceMetricsProvider;

		public DeviceInfoService(IDeviceIdiomProvider deviceMetricsProvider)
		{
			_deviceMetricsProvider = deviceMetricsProvider;

			// Runs in the constructor, so the message is logged once per service instance, when it
			// is first resolved.
			_logger.Info(_deviceMetricsProvider.LogMessage);
		}

		public DeviceIdiom DeviceIdiom => _deviceMetricsProvider.DeviceIdiom;
	}
}
