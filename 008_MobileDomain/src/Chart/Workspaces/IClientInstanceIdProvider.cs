namespace Mobile.Domain.Chart.Workspaces;

/// <summary>
/// Read-only string; this contract offers no event for a change of id.
/// </summary>
public interface IClientInstanceIdProvider
{
	/// <summary>
	///     Returns the instance ID of the running application.
	/// </summary>
	string ClientInstanceId { get; }
}
