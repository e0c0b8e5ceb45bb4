/*
 * Implements the Facebook token provider so that every request logs a developer error and returns
 * a result marked unsuccessful, with null for both remaining values.
 */
using System.Threading.Tasks;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.CId.ThirdPartyAuthentication;

namespace Mobile.Droid.miriNex.Infrastructure.FacebookServices.Authentication
{
	public class DummyFacebookTokenProvider : IFacebookTokenProvider
	{
		private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(DummyFacebookTokenProvider));

		public Task<RequestExternalTokenResult> RequestToken()
		{
			_logger.DevError("Facebook is turned off. This method should not be called.");
			// The task is already complete, so awaiting callers continue at once with the
			// unsuccessful result.
			return Task.FromResult(new RequestExternalTokenResult(false, null, null));
		}
	}
}
