namespace Mobile.Droid.Infrastructure.Services
{
	/// <summary>
	/// Collects garbage when the system asks the app to free memory.
	/// </summary>
	public interface IDroidMemoryCleanupUIThreadService
	{
	}
}
