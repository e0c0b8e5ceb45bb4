/*
 * Caches whether the logged-in user's e-mail ends with AppleHiddenEmailTail, and recalculates
 * through the ValueSource base after each login. The constructor subscribes to LoggedIn, and its
 * handler discards the event arguments and calls the base Invalidate. CalculateValue then reads
 * the current user, returns false when nobody is logged in, and logs the result.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Connection;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Services.AppleHiddenEmail
{
	/// <inheritdoc />
	[Export(ImplementingType = typeof(IAppleHiddenEmailValueSource))]
	public class AppleHiddenEmailValueSource : ValueSource<bool>, IAppleHiddenEmailValueSource
	{
		private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(AppleHiddenEmailValueSource));
		private const string AppleHiddenEmailTail = "@privaterelay.appleid.com";
		private readonly ICIdMainConnectionStatusProvider _cIdLoggedInUserService;

		public AppleHiddenEmailValueSource(ICIdMainConnectionStatusProvider cIdLoggedInUserService)
		{
			_cIdLoggedInUserService = cIdLoggedInUserService;
			// A new login may bring another e-mail.
			_cIdLoggedInUserService.LoggedIn += Invalidate;
		}

		private void Invalidate(CIdLoggedInEventArgs obj)
		{
			Invalidate();
		}

		/// <inheritdoc />
		protected override bool CalculateValue()
		{
			// The check uses string.EndsWith(string), which compares with the current culture and
			// is case-sensitive.
			var isAppleHiddenEmail = _cIdLoggedInUserService.LoggedInUser is not null &&
			                         _cIdLoggedInUserService.LoggedInUser.Email.EndsWith(AppleHiddenEmailTail);

			_logger.Info($"{nameof(CalculateValue)}: {isAppleHiddenEmail}");

			return isAppleHiddenEmail;
		}
	}
}
