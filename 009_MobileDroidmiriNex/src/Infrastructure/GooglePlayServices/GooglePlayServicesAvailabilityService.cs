/*
 * Reports whether Google Play services is available on the device. The check runs once through
 * GoogleApiAvailability with the application context, and the result is cached for the lifetime of
 * the process.
 */
using System;

namespace Mobile.Droid.miriNex.Infrastructure.GooglePlayServices
{
	public class GooglePlayServicesAvailabilityService : IGooglePlayServicesAvailabilityService
	{
		public bool IsAvailable => GooglePlayServicesAvailabilityStaticService.IsAvailable;
	}

	public static class GooglePlayServicesAvailabilityStaticService
	{
		/// <summary>
		/// The default Lazy mode is thread-safe, so concurrent first reads still run the check only
		/// once. Later changes on the device are not seen.
		/// </summary>
		private static readonly Lazy<bool> _isAvailable =
			new Lazy<bool>(() => Android.Gms.Common.GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(Android.App.Application.Context) == Android.Gms.Common.ConnectionResult.Success);

		public static bool IsAvailable => _isAvailable.Value;
	}
}
