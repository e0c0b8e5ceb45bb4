using System;
using Android.App;
using Android.Content.Res;
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Mobile.ViewModels.Services.DeviceOrientation;

namespace Mobile.Droid.Infrastructure.Services
{
	/// <summary>
	/// The orientation of the device as Android's configuration reports it. The application or the
	/// activity passes each configuration change to OnConfigurationChanged on the UI thread; a change
	/// of orientation is raised there and then, through the main thread dispatcher, on the main thread.
	/// </summary>
	[Export(InstanceKind.Singleton,
		typeof(IDeviceOrientationProvider),
		typeof(DroidDeviceOrientationProvider))]
	public class DroidDeviceOrientationProvider : IDeviceOrientationProvider
	{
		private readonly IMainThreadDispatcher _mainThreadDispatcher;

		public DroidDeviceOrientationProvider(IMainThreadDispatcher mainThreadDispatcher)
		{
			_mainThreadDispatcher = mainThreadDispatcher;
			Orientation = ToDeviceOrientation(Android.App.Application.Context.Resources?.Configuration);
		}

		public DeviceOrientation? Orientation { get; private set; }

		public event Action<DeviceOrientation> OrientationChangedInUIThread;

		public event Action<DeviceOrientation> OrientationChangedInMainThread;

		public void OnConfigurationChanged(Configuration configuration)
		{
			var orientation = ToDeviceOrientation(configuration);
			if (orientation == null || orientation == Orientation)
				return;

			Orientation = orientation;
			var value = orientation.Value;
			OrientationChangedInUIThread.Raise(value);
			_mainThreadDispatcher.ExecuteAsync(() => OrientationChangedInMainThread.Raise(value),
				nameof(DroidDeviceOrientationProvider));
		}

		private static DeviceOrientation? ToDeviceOrientation(Configuration configuration) =>
			configuration?.Orientation switch
			{
				global::Android.Content.Res.Orientation.Portrait => DeviceOrientation.Portrait,
				global::Android.Content.Res.Orientation.Landscape => DeviceOrientation.Landscape,
				_ => null
			};
	}
}
