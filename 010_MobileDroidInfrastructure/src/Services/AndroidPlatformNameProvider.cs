/*
 * Reports fixed platform names: Name is always "Android" and CommonName is always "Mobile".
 */
using Core.Container;
using Mobile.Infrastructure.Server.Services;

namespace Mobile.Droid.Infrastructure.Services
{
	[Export(InstanceKind.Singleton,
		typeof(IPlatformNameProvider))]
	public class AndroidPlatformNameProvider : IPlatformNameProvider
	{
		public string Name => "Android";
		public string CommonName => "Mobile";
	}
}
