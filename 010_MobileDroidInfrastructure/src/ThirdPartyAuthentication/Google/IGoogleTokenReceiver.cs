using System;
using System.Threading.Tasks;
using Mobile.Domain.CId.ThirdPartyAuthentication;

namespace Mobile.Droid.Infrastructure.ThirdPartyAuthentication.Google
{
	/// <summary>
	/// One Google sign-in attempt; its task completes with the token or the failure.
	/// </summary>
	public interface IGoogleTokenReceiver : IDisposable
	{
		Task<RequestExternalTokenResult> Task { get; }
	}
}
