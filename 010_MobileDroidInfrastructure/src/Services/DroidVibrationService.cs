using Android.Content;
using Android.OS;
using Core.Container;
using Mobile.ViewModels.Services.Vibration;

namespace Mobile.Droid.Infrastructure.Services
{
	/// <summary>
	/// Haptic feedback through the device's vibrator: 40 ms after a trade command, 10 ms as a tick; nothing on a
	/// device without one.
	/// </summary>
	[Export(InstanceKind.Singleton, typeof(IVibrationService))]
	public class DroidVibrationService : IVibrationService
	{
		private const long ShortMilliseconds = 40;
		private const long ShortestMilliseconds = 10;

		public void ShortVibrate() => Vibrate(ShortMilliseconds);

		public void ShortestVibrate() => Vibrate(ShortestMilliseconds);

		private static void Vibrate(long milliseconds)
		{
			if (Android.App.Application.Context?.GetSystemService(Context.VibratorService) is Vibrator { HasVibrator: true } vibrator)
			{
				vibrator.Vibrate(VibrationEffect.CreateOneShot(milliseconds, VibrationEffect.DefaultAmplitude));
			}
		}
	}
}
