/*
 * Holds a read-only collection of plant connection infos.
 */
using System.Collections.Generic;

namespace Mobile.Domain.Connection
{
	public interface IProxyConnectionsInfo
	{
		IReadOnlyCollection<IPlantConnectionInfo> Plants { get; }
	}
}
