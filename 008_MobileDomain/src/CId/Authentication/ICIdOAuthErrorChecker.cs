/*
 * Classifies connection errors as broker-not-found or version-mismatch cases.
 */
using Mobile.Domain.Connection;

namespace Mobile.Domain.CId.Authentication;

public interface ICIdOAuthErrorChecker
{
	bool IsBrokerNotFound(Error error);

	bool IsVersionMismatch(Error error);
}
