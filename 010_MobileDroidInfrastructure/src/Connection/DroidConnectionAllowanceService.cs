using Mobile.Domain.Network;
using Mobile.Infrastructure.Connection;
using Core.Container;
using Mobile.Infrastructure.Server.Connections;

namespace Mobile.Droid.Infrastructure.Connection
{
	/// <summary>
	/// Connections are allowed while the device has a network.
	/// </summary>
	[Export(InstanceKind.Singleton, typeof(IConnectionAllowanceService))]
	public class DroidConnectionAllowanceService : ConnectionAllowanceServiceBase
	{
		public DroidConnectionAllowanceService(INetworkStateProvider networkStateProvider)
			: base(networkStateProvider)
		{
		}
	}
}
