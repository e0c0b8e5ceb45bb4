namespace Mobile.Domain.CId.Configurations;

public enum GetOAuthUrlActionError
{
    /// <summary>
    /// Unspecified is zero and None is last, so a default value is Unspecified, not None.
    /// </summary>
    Unspecified,
    BaseUrlIsEmptyOrNull,
    InAppTokenError,
    None
}
