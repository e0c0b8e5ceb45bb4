/*
 * Injectable, transient instance that forwards to LanmeTorProtection's static FromAbsoluteLanmeTor
 * and FromRelativeLanmeTor, so null input still yields null. The container registers it both as
 * itself and as ILanmeTorProtectionFactory.
 */
using Core.Container;
using Mobile.Domain.Protection;

namespace Mobile.Domain.Protection
{
	[Export(InstanceKind.Transient, typeof(LanmeTorProtectionFactory), typeof(ILanmeTorProtectionFactory))]
	public class LanmeTorProtectionFactory : ILanmeTorProtectionFactory
	{
		public LanmeTorProtection? CreateFromAbsoluteLanmeTor(decimal? absoluteLanmeTor)
		{
			return LanmeTorProtection.FromAbsoluteLanmeTor(absoluteLanmeTor);
		}

		public LanmeTorProtection? CreateFromRelativeLanmeTor(decimal? relativeLanmeTor)
		{
			return LanmeTorProtection.FromRelativeLanmeTor(relativeLanmeTor);
		}
	}
}
