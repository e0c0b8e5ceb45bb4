/*
 * Asynchronous logins through three third-party account providers, each taking a keep-logged-in
 * flag. The results are annotated as possibly null, so callers must handle null.
 */
using System.Threading.Tasks;
using JetBrains.Annotations;
using Mobile.Domain.Connection;

namespace Mobile.ViewModels.CId;

public interface IThirdPartyAuthenticationService
{
    [ItemCanBeNull]
    Task<CIdAuthenticationResult?> LoginWithFacebookAsync(bool keepLoggedIn);
    [ItemCanBeNull]
    Task<CIdAuthenticationResult?> LoginWithGoogleAccountAsync(bool keepLoggedIn);
    [ItemCanBeNull]
    Task<CIdAuthenticationResult?> LoginWithAppleAccountAsync(bool keepLoggedIn);
}
