namespace Mobile.Domain.CId.Configurations;

public enum GetOAuthUrlActionError
{
    /// <summary>
    /// Unspecified is zero and None is last, so a default value is Unspecified, not None.
    /// </summary>
    Unspecified,
    BaseUrlIsEmptyOrNull,
    InAppTokenError,
    ExpiredAccessTokenAndFailedToRefreshAccessToken,
    None,
    /// <summary>
    /// The access token could not be used or refreshed: the user has to log in again.
    /// </summary>
    AccessTokenInvalid = ExpiredAccessTokenAndFailedToRefreshAccessToken,
    TokenExpiredError = ExpiredAccessTokenAndFailedToRefreshAccessToken,
    FrontendReloginNeeded = ExpiredAccessTokenAndFailedToRefreshAccessToken,
    BrokerUserLoggedInOAuthDisabled = ExpiredAccessTokenAndFailedToRefreshAccessToken,
    WrongSettings = 5,
    RequestError = 6,
    AuthorizationError = 7,
    RequestSuccess = None
}
