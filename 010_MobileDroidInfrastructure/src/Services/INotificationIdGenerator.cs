namespace Mobile.Droid.Infrastructure.Services
{
	/// <summary>
	/// Hands out an integer notification id on each call.
	/// </summary>
	public interface INotificationIdGenerator
	{
		int GenerateNotificationId();
	}
}
