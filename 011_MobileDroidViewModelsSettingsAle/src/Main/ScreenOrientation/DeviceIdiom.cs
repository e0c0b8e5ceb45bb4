namespace Mobile.Droid.ViewModels.Main.ScreenOrientation
{
	/// <summary>
	/// The kind of device the app runs on.
	/// </summary>
	public enum DeviceIdiom
	{
		Unknown,
		Phone,
		Tablet,
		Desktop,
		TV,
		Watch
	}
}
