namespace Mobile.Domain.CId.Authentication;

/// <summary>
/// Holds a single token; Set stores a new one and Clear drops it.
/// </summary>
public interface IOAuthTokenStorage
{
	/// <summary>
	/// OAuth token submitted by user on OAuth web-page.
	/// </summary>
	string Token { get; }

	/// <summary>
	/// Sets OAuth token submitted by user on OAuth web-page.
	/// </summary>
	void Set(string token);

	void Clear();
}
