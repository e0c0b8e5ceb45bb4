/*
 * Exposes read-only facts about the running device, its OS and its display, plus IsInitialized to
 * tell whether they have been gathered.
 */
namespace Mobile.Infrastructure
{
	public interface IDeviceInfoService
	{
		string PhoneModel { get; }
		bool IsInitialized { get; }
		string OsVersion { get; }
		string OsMajorVersion { get; }
		string Platform { get; }
		double DisplayWidth { get; }
		double DisplayHeight { get; }
		bool IsTablet { get; }
		double DisplayDiagonalInches { get; }
		string DeviceManufacturer { get; }
		string SamsungSeries { get; }
	}
}
