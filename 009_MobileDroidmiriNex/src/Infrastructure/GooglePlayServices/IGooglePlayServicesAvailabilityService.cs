namespace Mobile.Droid.miriNex.Infrastructure.GooglePlayServices
{
	/// <summary>
	/// Tells whether Google Play services can be used on this device.
	/// </summary>
	public interface IGooglePlayServicesAvailabilityService
	{
		bool IsAvailable { get; }
	}
}
