namespace Mobile.Droid.ViewModels.Main.ScreenOrientation
{
	/// <summary>
	/// The orientation the main activity asks for.
	/// </summary>
	public enum ScreenOrientation
	{
		Unspecified,
		PortraitSensor,
		Landscape,
		Portrait
	}
}
