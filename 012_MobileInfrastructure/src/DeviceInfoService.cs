/*
 * Reports device model, OS, platform, form factor and screen size. Values that change per call are
 * read directly from MAUI DeviceInfo. Display size and diagonal come from process-wide statics
 * that are set once by InitializeStatic.
 */
using Core.Tools.Threading.Asserts;
using Mobile.Infrastructure.DeviceInformation;
using Microsoft.Maui.Devices;
using Core.Container;

namespace Mobile.Infrastructure
{
	[Export(InstanceKind.Transient, typeof(IDeviceInfoService))]
	public class DeviceInfoService : IDeviceInfoService
	{
		/// <summary>
		/// These statics are shared by every instance, which matters because the export is
		/// transient and each resolve creates a new object. Until InitializeStatic runs, they read
		/// 0 and false.
		/// </summary>
		private static double _staticDiagonal;
		private static double _staticWidth;
		private static double _staticHeight;
		private static bool _staticIsInitialized;

		private readonly IDeviceOsMajorVersionParser _deviceOsMajorVersionParser;
		private string _osMajorVersion;

		public DeviceInfoService(
			IDeviceOsMajorVersionParser deviceOsMajorVersionParser)
		{
			_deviceOsMajorVersionParser = deviceOsMajorVersionParser;
		}

		public string PhoneModel => DeviceInfo.Model;

	  public bool IsInitialized => _staticIsInitialized;

		public string OsVersion => DeviceInfo.VersionString;

		/// <summary>
		/// The parsed value is cached only within this instance. Because instances are transient,
		/// each resolved instance parses OsVersion again on its first read.
		/// </summary>
		public string OsMajorVersion => _osMajorVersion ??=
			_deviceOsMajorVersionParser.Parse(OsVersion);

		public string Platform => DeviceInfo.Platform.ToString();

    public double DisplayWidth => _staticWidth;

    public double DisplayHeight => _staticHeight;

	  public bool IsTablet => DeviceInfo.Idiom == DeviceIdiom.Tablet;

		public double DisplayDiagonalInches => _staticDiagonal;

		public string DeviceManufacturer => DeviceInfo.Manufacturer;
		public string SamsungSeries => SamsungDeviceInfo.GetSamsungSeries(DeviceManufacturer, PhoneModel);

		/// <summary>
		/// The diagonal is supplied by the caller and not measured here. Width and height are read
		/// once from MainDisplayInfo at call time and keep that value until this method is called
		/// again. The initialized flag is set last, after the three size values.
		/// </summary>
		public static void InitializeStatic(double screenDiagonal)
		{
			ThreadAssert.IsUI();

			_staticDiagonal = screenDiagonal;
			_staticWidth = DeviceDisplay.Current.MainDisplayInfo.Width;
			_staticHeight = DeviceDisplay.Current.MainDisplayInfo.Height;
			_staticIsInitialized = true;
		}
	}
}
