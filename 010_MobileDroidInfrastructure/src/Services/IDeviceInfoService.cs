using Mobile.Droid.ViewModels.Main.ScreenOrientation;

namespace Mobile.Droid.Infrastructure.Services
{
	/// <summary>
	/// Reports the device idiom of the device the app runs on.
	/// </summary>
	public interface IDeviceInfoService
	{
		DeviceIdiom DeviceIdiom { get; }
	}
}
