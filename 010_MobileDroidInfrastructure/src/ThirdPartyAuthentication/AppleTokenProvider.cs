/*
 * Implements the Apple token interface on Android by throwing InvalidOperationException from
 * RequestToken itself, before any task is returned.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Mobile.Domain.CId.ThirdPartyAuthentication;

namespace Mobile.Droid.Infrastructure.ThirdPartyAuthentication
{
	[Export(InstanceKind.Singleton,
		typeof(IAppleTokenProvider))]
	public class AppleTokenProvider : IAppleTokenProvider
	{
		public Task<RequestExternalTokenResult> RequestToken()
		{
			throw new InvalidOperationException("Android app does not support apple sign in");
		}
	}
}
