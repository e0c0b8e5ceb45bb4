namespace Mobile.Domain.CId.Configurations;

public enum GetUrlActionError
{
	/// <summary>
	/// Unspecified is the zero value; there is no None member here.
	/// </summary>
	Unspecified,
	BaseUrlIsEmptyOrNull
}
