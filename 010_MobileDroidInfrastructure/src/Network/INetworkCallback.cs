using System;

namespace Mobile.Droid.Infrastructure.Network
{
	/// <summary>
	/// Told by the system about network changes; raises Invalidated so the network state is read
	/// again.
	/// </summary>
	public interface INetworkCallback
	{
		event Action Invalidated;
	}
}
