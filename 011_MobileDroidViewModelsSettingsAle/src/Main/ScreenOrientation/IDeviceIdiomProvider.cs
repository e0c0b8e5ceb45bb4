namespace Mobile.Droid.ViewModels.Main.ScreenOrientation
{
	public interface IDeviceIdiomProvider
	{
		DeviceIdiom DeviceIdiom { get; }

		/// <summary>
		/// A line describing the device metrics, for the log.
		/// </summary>
		string LogMessage { get; }
	}
}
