/*
 * Chooses the channel name from the device idiom, with one string for tablets and another for
 * every other idiom.
 */
using Core.Container;
using Mobile.Domain.Application.Configuration;
using Mobile.Droid.ViewModels.Main.ScreenOrientation;

namespace Mobile.Droid.Infrastructure.Services
{
	[Export(InstanceKind.Singleton,
		typeof(IChannelProvider))]
	public class DroidChannelProvider : IChannelProvider
	{
		private readonly IDeviceInfoService _deviceInfoService;

		public DroidChannelProvider(IDeviceInfoService deviceInfoService)
		{
			_deviceInfoService = deviceInfoService;
		}

		public string GetChannel()
		{
			// Only DeviceIdiom.Tablet gets the tablet string, and any other idiom falls through to
			// the plain Android string.
			return _deviceInfoService.DeviceIdiom == DeviceIdiom.Tablet ? "miriNex 2 Android Tablet" : "miriNex 2 Android";
		}
	}
}
