namespace Mobile.Domain.CId.Configurations;

public enum GetUrlActionError
{
	/// <summary>
	/// Unspecified is the zero value; there is no None member here.
	/// </summary>
	Unspecified,
	BaseUrlIsEmptyOrNull,

	/// <summary>
	/// The chart settings URL service's name for a missing base URL.
	/// </summary>
	InvalidBaseUrl = BaseUrlIsEmptyOrNull,
	UrlIsNotDefined = 2,
	WrongSettings = 3,
	NotReady = 4,
	RequestError = 5,
	UserIsNotLoggedIn = 6
}
