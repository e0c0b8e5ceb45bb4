using System.Threading.Tasks;
using Mobile.Domain.CId.ThirdPartyAuthentication;

namespace Mobile.Droid.miriNex.Infrastructure.FacebookServices.Authentication
{
	/// <summary>
	/// One Facebook sign-in attempt, run on the UI thread; its task completes with the token or the failure.
	/// </summary>
	public interface IUIThreadFacebookTokenReceiver
	{
		Task<RequestExternalTokenResult> Task { get; }
	}
}
