/*
 * Supplies the CId proxy list URL, read once from the build configuration at construction and held
 * for the life of the object.
 */
using Core.Container;
using Mobile.Domain.Application.Configuration;
using Mobile.Infrastructure.Connection.BestProxy;

namespace Mobile.Infrastructure.Connection.CId
{
	[Export(typeof(ICIdBpaUrlProvider))]
	public sealed class CIdBpaUrlProvider : ICIdBpaUrlProvider
	{
		public CIdBpaUrlProvider(IBuildConfiguration buildConfiguration)
		{
			ProxyListUrl = buildConfiguration.CidPlistUrl;
		}

		public string ProxyListUrl { get; }
	}
}
