/*
 * Wraps a CId proxy list memento in the generic settings storage and exposes it through the
 * CId-specific storage interface.
 */
using Core.Container;
using Mobile.Infrastructure.Connection.BestProxy.Core;

namespace Mobile.Infrastructure.Connection.CId
{
	[Export(typeof(ICIdProxyListSettingsStorage))]
	public class CIdProxyListSettingsStorage : ProxyListSettingsStorage<CIdProxyListMemento>, ICIdProxyListSettingsStorage
	{
		public CIdProxyListSettingsStorage(CIdProxyListMemento memento) : base(memento)
		{
		}
	}
}
