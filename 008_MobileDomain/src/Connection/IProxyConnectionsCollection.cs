/*
 * Maps string keys to proxy connection info entries in a mutable Dictionary.
 */
using System.Collections.Generic;

namespace Mobile.Domain.Connection
{
	public interface IProxyConnectionsCollection
	{
		Dictionary<string, IProxyConnectionsInfo> Connections { get; }
	}
}
