/*
 * Exposes screen size in pixels and converted units, plus the device idiom, all held in static
 * fields that Initialize fills from DisplayMetrics. Instances only read this shared state, so
 * every instance reports the same values. Before initialization, sizes read as zero and LogMessage
 * reports that it is not initialized.
 */
using System;
using Android.Util;
using Microsoft.Maui.Devices;
using Mobile.Droid.ViewModels.Main.ScreenOrientation;
using Mobile.ViewModels.Extensions;
using DeviceIdiom = Mobile.Droid.ViewModels.Main.ScreenOrientation.DeviceIdiom;
using MauiDeviceIdiom = Microsoft.Maui.Devices.DeviceIdiom;

namespace Mobile.Droid.miriNex.Services;

public class DeviceMetricsProvider : IDeviceMetricsProvider, IDeviceIdiomProvider
{
	public double Width => _deviceWidth;

	public double Height => _deviceHeight;

	public int WidthPixels => _deviceWidthInPixels;

	public int HeightPixels => _deviceHeightInPixels;

	public DeviceIdiom DeviceIdiom => _deviceIdiom;

	public string LogMessage => Initialized
		? $"Device info: Size={_deviceWidth:F1}x{_deviceHeight:F1}, Type={_deviceIdiom}"
		: "Device info: Not initialized";

	/// <summary>
	/// The first call with a non-zero pixel width wins, and later calls return without updating
	/// anything. A metrics object with zero width leaves the state uninitialized, so the next call
	/// tries again.
	/// </summary>
	public static void Initialize(DisplayMetrics displayMetrics)
	{
		if (Initialized)
		{
			return;
		}

		InitDeviceMetrics(displayMetrics);
	}

	private static void InitDeviceMetrics(DisplayMetrics displayMetrics)
	{
		_deviceWidthInPixels = displayMetrics.WidthPixels;
		_deviceHeightInPixels = displayMetrics.HeightPixels;
		// Width and Height are the pixel counts passed through ToDiu, while the pixel properties
		// keep the raw values.
		_deviceWidth = ((float)_deviceWidthInPixels).ToDiu();
		_deviceHeight = ((float)_deviceHeightInPixels).ToDiu();

		var deviceIdiom = DeviceInfo.Idiom;
		// MAUI's DeviceIdiom is a struct compared by value rather than a constant, so guards with
		// equality are used instead of constant patterns; any other idiom maps to Unknown.
		_deviceIdiom = deviceIdiom switch
		{
			var idiom when idiom == MauiDeviceIdiom.Phone => DeviceIdiom.Phone,
			var idiom when idiom == MauiDeviceIdiom.Tablet => DeviceIdiom.Tablet,
			var idiom when idiom == MauiDeviceIdiom.Desktop => DeviceIdiom.Desktop,
			var idiom when idiom == MauiDeviceIdiom.TV => DeviceIdiom.TV,
			var idiom when idiom == MauiDeviceIdiom.Watch => DeviceIdiom.Watch,
			_ => DeviceIdiom.Unknown
		};
	}

	/// <summary>
	/// The pixel width doubles as the initialized flag.
	/// </summary>
	private static bool Initialized => _deviceWidthInPixels != 0;

	private static int _deviceWidthInPixels;
	private static int _deviceHeightInPixels;
	private static double _deviceWidth;
	private static double _deviceHeight;
	private static DeviceIdiom _deviceIdiom;
}
