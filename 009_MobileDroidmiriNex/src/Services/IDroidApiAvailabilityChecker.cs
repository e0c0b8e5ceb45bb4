namespace Mobile.Droid.miriNex.Services;

/// <summary>
/// Which platform features the running Android version offers.
/// </summary>
public interface IDroidApiAvailabilityChecker
{
	bool IsContentSchemeSupported { get; }
}
