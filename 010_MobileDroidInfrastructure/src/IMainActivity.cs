namespace Mobile.Droid.Infrastructure
{
	/// <summary>
	/// Marks the single activity that hosts the app's screens as fragments.
	/// </summary>
	public interface IMainActivity
	{
	}
}
