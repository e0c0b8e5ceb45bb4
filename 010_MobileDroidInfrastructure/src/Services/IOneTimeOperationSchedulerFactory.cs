namespace Mobile.Droid.Infrastructure.Services
{
	/// <summary>
	/// Creates a one-time operation scheduler tagged with a label for logs.
	/// </summary>
	public interface IOneTimeOperationSchedulerFactory
	{
		IOneTimeOperationScheduler Create(string labelForLogs);
	}
}
