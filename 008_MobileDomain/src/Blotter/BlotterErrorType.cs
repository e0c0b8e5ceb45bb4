namespace Mobile.Domain.Blotter;

/// <summary>
/// Blotter errors the account server reports; the number is the code shown to the user.
/// </summary>
public enum BlotterErrorType
{
    CannotConnectToBlotter = 1,
    NoConnectionToBe = 2,
    InvalidLogin = 3,
    ContactSupport = 4,
    FilterNotFound = 5,
    IncorrectParameter = 6,
}
