/*
 * Pushes user preferences to the identity service: the language save returns a success flag, and
 * the timezone save returns nothing to await.
 */
using Core.Tools.Cancellation;

namespace Mobile.Domain.CId.Account;

using Application.Ready;

public interface ICidProfileUpdateService : IReadyStatusProvider
{
	Task<bool> SavePreferredLanguageToCidAsync(string languageTwoLetterCode, IPublicCancellationToken cancellationToken);

	void SaveUserTimezoneShiftAsync(TimeSpan timezoneShift, IPublicCancellationToken cancellationToken);
}
