using System.Diagnostics.CodeAnalysis;
using Mobile.Domain.CId.Account;

namespace Mobile.Domain.CId.Authentication;

public interface ICIdLoginPersistenceService
{
	/// <summary>
	/// Stands for is auto login needed. If true, it means that application should launch the login dispatcher pipeline on Startup.
	/// Login dispatcher pipeline tries to automatically login into the application.
	/// </summary>
	bool IsAutoLoginNeededOnStart { get; }
    
    ICIdUserProfile UserProfile { get; }

	event Action IsAutoLoginNeededOnStartChanged;

	bool TryGetAuthToken([NotNullWhen(true)] out string? authToken);

    /// <summary>
    /// Unlike TryGetAuthToken, lacks NotNullWhen, so check inAppToken for null even after true.
    /// </summary>
    bool TryGetInAppToken(out string? inAppToken);

	event Action? AuthTokensChanged;
}
