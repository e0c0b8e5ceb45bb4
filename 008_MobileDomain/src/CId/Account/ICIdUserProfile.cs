/*
 * User identity profile holding email, nickname, auth token, language, timezone shift and status,
 * refreshable in place from a CIdUserProfile.
 */
using System.Diagnostics.CodeAnalysis;

namespace Mobile.Domain.CId.Account;

public interface ICIdUserProfile
{
	long UserId { get; }

	string Email { get; }

	string Nickname { get; }

	string AuthToken { get; }

	bool IsEmailConfirmed { get; }

	DateTime RegistrationDateInUtc { get; }

	string PreferredLanguage { get; }

	TimeSpan? TimezoneShift { get; }

	CTIdStatus CTIdStatus { get; }

	bool SaveAuthToken { get; }

	void Update(CIdUserProfile newProfile);
}
