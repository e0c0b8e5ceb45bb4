namespace Mobile.Droid.Infrastructure.Application
{
	/// <summary>
	/// The last memory pressure the system reported.
	/// </summary>
	public interface ITrimMemoryStatusService
	{
		TrimMemoryStatus Status { get; }
	}
}
