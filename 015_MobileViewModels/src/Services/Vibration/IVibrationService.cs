namespace Mobile.ViewModels.Services.Vibration;

/// <summary>
/// Haptic feedback of the device: a short pulse after a trade command, the shortest one as a tick
/// while dragging a value on the chart.
/// </summary>
public interface IVibrationService
{
	void ShortVibrate();

	void ShortestVibrate();
}
