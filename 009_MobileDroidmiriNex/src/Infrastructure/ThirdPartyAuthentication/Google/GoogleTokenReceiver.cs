/*
 * Gets a Google OAuth access token for the user's account and delivers the outcome through a
 * single-result task. The constructor starts the flow on the UI thread: it first tries One Tap
 * sign-in, and if that throws a Java exception it switches to the classic GoogleSignInClient
 * intent. Either screen returns through OnActivityResult. That method uses _useOneTap to decide
 * how to read the returned intent, builds an Account, and asks AccountManager for an
 * "oauth2:email" token. It then signs out with the matching client and completes the task. Every
 * outcome, success or error, goes through TrySetResult, so only the first one is kept.
 */
using System.Threading.Tasks;
using System;
using Android.Accounts;
using Android.App;
using Android.Content;
using Android.Gms.Auth.Api.Identity;
using Android.Gms.Auth.Api.SignIn;
using Android.Gms.Common.Apis;
using Android.Gms.Extensions;
using Android.OS;
using Android.Runtime;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Microsoft.Maui.ApplicationModel;
using Mobile.Domain;
using Mobile.Domain.CId.ThirdPartyAuthentication;
using Mobile.Domain.Connection;
using Mobile.Droid.miriNex.Infrastructure.ActivityResultsHandling;
using Mobile.Droid.miriNex.Services.MainActivity;
using System.Diagnostics.CodeAnalysis;
using Account = Android.Accounts.Account;
using Application = Android.App.Application;
using Result = Android.App.Result;

namespace Mobile.Droid.miriNex.Infrastructure.ThirdPartyAuthentication.Google
{
    /// <summary>
    /// Starts the sign-in flow as soon as it is constructed. It is registered as a one-time
    /// activity result handler, and callers await Task for a RequestExternalTokenResult that
    /// carries either a token or an Error.
    /// </summary>
    public class GoogleTokenReceiver : Droid.Infrastructure.ThirdPartyAuthentication.Google.IGoogleTokenReceiver, IDisposable,
        IActivityResultsHandler
    {

        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(GoogleTokenReceiver));

        /// <summary>
        /// Key used to read the token string from the Bundle that the AccountManager future
        /// returns.
        /// </summary>
        private const string AuthToken = "authtoken";
        /// <summary>
        /// Account type given to the Account built from a One Tap credential id.
        /// </summary>
        private const string GoogleAccountType = "com.google";

        private readonly IActivityResultsService _activityResultsService;
        private readonly IUIThreadMainActivityProvider _uiThreadMainActivityProvider;
        /// <summary>
        /// Holds the single outcome. It is completed only through TrySetResult, so any later
        /// success or error is silently ignored.
        /// </summary>
        private readonly TaskCompletionSource<RequestExternalTokenResult> _taskCompletionSource = new TaskCompletionSource<RequestExternalTokenResult>();

        /// <summary>
        /// Created only on the classic sign-in path. SignOut uses it when _useOneTap is false, and
        /// Dispose releases it.
        /// </summary>
        private GoogleSignInClient? _googleApiClient;

        private bool _isDisposed;
        /// <summary>
        /// Set to true before the One Tap attempt and to false when the classic path takes over. It
        /// decides both how the result intent is parsed and which client SignOut calls.
        /// </summary>
        private bool _useOneTap;

        /// <summary>
        /// Must run on the UI thread because it immediately launches the account selection UI.
        /// </summary>
        public GoogleTokenReceiver(IActivityResultsService activityResultsService, IUIThreadMainActivityProvider uiThreadMainActivityProvider)
        {
            ThreadAssert.IsUI();

            _activityResultsService = activityResultsService;
            _uiThreadMainActivityProvider = uiThreadMainActivityProvider;

            TryShowSelectAccountActivity();
        }

        /// <summary>
        /// Handles the result from whichever screen was launched. Ok is processed, Canceled becomes
        /// a status-derived or generic cancel error, and any other code becomes an Error naming the
        /// code.
        /// </summary>
        async void IActivityResultsHandler.OnActivityResult(int requestCode, Result resultCode, Intent? data)
        {
            // Once an outcome is set, a late result must not start a second token request or
            // sign-out.
            if (Task.IsCompleted)
            {
                return;
            }

            switch (resultCode)
            {
                case Result.Ok:

                    await ProcessSucceededActivityResult(data);
                    break;

                case Result.Canceled:

                    // A cancel can carry a googleSignInStatus in its extras. Without extras it is
                    // reported as a plain RequestCanceledError.
                    var extras = data?.Extras;

                    if (extras is not null)
                    {
                        ProcessCanceledActivityResult(extras);
                    }
                    else
                    {
                        TrySetErrorResult(new RequestCanceledError());
                    }
                    break;

                default:

                    TrySetErrorResult(new Error($"resultCode: {resultCode}"));
                    break;
            }
        }

        public Task<RequestExternalTokenResult> Task => _taskCompletionSource.Task;

        /// <summary>
        /// Tries One Tap sign-in first. Any Java exception from building the request, BeginSignIn
        /// or starting the intent sender leads to the classic sign-in screen instead.
        /// </summary>
        private async void TryShowSelectAccountActivity()
        {
            ThreadAssert.IsUI();

            _useOneTap = true;
            var mainActivity = _uiThreadMainActivityProvider.MainActivity;
            if (mainActivity is null)
            {
                TrySetErrorResult(new MainActivityAbsentError());
                return;
            }

            try
            {
                // The One Tap client used here is disposed when the method ends. Result processing
                // and SignOut get their own client from Identity.GetSignInClient.
                using var oneTapClient = Identity.GetSignInClient(mainActivity);
                var signInRequest = new BeginSignInRequest.Builder()
                    .SetGoogleIdTokenRequestOptions(new BeginSignInRequest.GoogleIdTokenRequestOptions.Builder()
                        .SetSupported(true)
                        .SetServerClientId(mainActivity.GetString(Resource.String.default_web_client_id))
                        .Build())
                    .SetAutoSelectEnabled(true)
                    .Build();

                // The main activity is read again after this await because it may have gone away
                // while BeginSignIn was pending.
                var signInResult = (BeginSignInResult) await oneTapClient.BeginSignIn(signInRequest);
                mainActivity = _uiThreadMainActivityProvider.MainActivity;
                if (mainActivity is null)
                {
                    TrySetErrorResult(new MainActivityAbsentError());
                    return;
                }
                // Registers this object for one result and uses the returned request code, so
                // OnActivityResult receives the One Tap outcome.
                var signInIntentSenderRequest = _activityResultsService.RegisterOneTimeHandler(this, nameof(TryShowSelectAccountActivity));
                mainActivity.StartIntentSenderForResult(signInResult.PendingIntent.IntentSender, signInIntentSenderRequest, null, 0, 0, 0);
            }
            catch (Java.Lang.Exception ex)
            {
                _logger.Info($"Falling back to sign-in: {ex}");
                SignInShowSelectAccountActivityInUIThread();
            }
        }

        /// <summary>
        /// Classic sign-in path. It clears _useOneTap first so the later result is parsed with
        /// GoogleSignIn rather than the One Tap client.
        /// </summary>
        private void SignInShowSelectAccountActivityInUIThread()
        {
            _useOneTap = false;
            // Stored in a field, not a local, so SignOut and Dispose can reach the same client
            // later.
            _googleApiClient = CreateGoogleApiClient();
            var activity = _uiThreadMainActivityProvider.MainActivity;
            if (activity is null)
            {
                TrySetErrorResult(new MainActivityAbsentError());
                return;
            }
            var intent = _googleApiClient.SignInIntent;
            var signInRequest = _activityResultsService.RegisterOneTimeHandler(this, nameof(SignInShowSelectAccountActivityInUIThread));
            
            activity.StartActivityForResult(intent, signInRequest);
        }

        /// <summary>
        /// Asks only for the default sign-in plus email. The access token itself is requested later
        /// from AccountManager.
        /// </summary>
        private static GoogleSignInClient CreateGoogleApiClient()
        {
            ThreadAssert.IsUI();

            var signInOptions = new GoogleSignInOptions.Builder(GoogleSignInOptions.DefaultSignIn)
                .RequestEmail()
                .Build();

            return GoogleSignIn.GetClient(Application.Context, signInOptions);
        }

        private async Task ProcessSucceededActivityResult(Intent? data)
        {
            try
            {
                if (_useOneTap)
                {
                    var mainActivity = _uiThreadMainActivityProvider.MainActivity;
                    if (mainActivity is null)
                    {
                        TrySetErrorResult(new MainActivityAbsentError());
                        return;
                    }

                    var oneTapClient = Identity.GetSignInClient(mainActivity);
                    try
                    {
                        // Extracts the One Tap credential from the result intent. Its Id becomes
                        // the account name below.
                        var signInCredential = oneTapClient.GetSignInCredentialFromIntent(data);

                        // An invalid peer reference means the Java object behind the wrapper no
                        // longer exists, so no account can be built and the flow ends with a
                        // GoogleSignInError.
                        if (!signInCredential.PeerReference.IsValid)
                        {
                            _logger.Warn("Sign in result is null. Usually that happens after TRIM MEMORY RunningCritical");
                            TrySetErrorResult(new GoogleSignInError(14));
                            return;
                        }

                        var account = new Account(signInCredential.Id, GoogleAccountType);
                        await HandleSuccess(account, oneTapClient);
                    }
                    finally
                    {
                        // The client is disposed after HandleSuccess, which includes SignOut, has
                        // finished with it.
                        oneTapClient.Dispose();
                    }
                }
                else
                {
                    // The Java result is cast to GoogleSignInAccount. Its Account property
                    // supplies the name and type used for the token request.
                    var result = (await GoogleSignIn.GetSignedInAccountFromIntent(data)).JavaCast<GoogleSignInAccount>();
                    if (!result.PeerReference.IsValid)
                    {
                        _logger.Warn($"CTXM-9699 Interrupting google sign in. Possibly, not enough memory.");
                        TrySetErrorResult(new GoogleSignInError(14));
                        return;
                    }

                    await HandleSuccess(result.Account, null);
                }
            }
            catch (Exception e)
            {
                _logger.Warn($"Error occured during processing activity result| isDisposed = {_isDisposed}, error ={e.Message}");
                TrySetErrorResult(new Error(e.GetType().Name, e.Message ?? ""));
            }
        }

        /// <summary>
        /// On SDK 23 and later the token is requested directly. On older versions it is requested
        /// only when GetAccountsAndroidPermission is granted, and otherwise the flow ends with a
        /// GoogleSignInError.
        /// </summary>
        private async Task HandleSuccess(Account account, ISignInClient? oneTapClient)
        {
            if ((int)Build.VERSION.SdkInt >= 23)
            {
                await CreateAccessToken();
                return;
            }

            var permissionStatus = await Permissions.CheckStatusAsync<GetAccountsAndroidPermission>();
            if (permissionStatus == PermissionStatus.Granted)
            {
                await CreateAccessToken();
            }
            else
            {
                TrySetErrorResult(new GoogleSignInError("No GET_ACCOUNTS permission. It's important when accountManager.GetAuthToken is used"));
            }

            // Local function that shares account and oneTapClient with HandleSuccess and always
            // ends the flow with a result or an error.
            async Task CreateAccessToken()
            {
                var tokenFuture = GetAuthTokenFuture(account);
                if (tokenFuture is not null)
                {
                    try
                    {
                        // Waits up to two minutes for the AccountManager future, then reads the
                        // token string from the result Bundle.
                        var tokenFutureResult = (await tokenFuture.GetResultAsync(2, Java.Util.Concurrent.TimeUnit.Minutes)).JavaCast<Bundle>();
                        var accessToken = tokenFutureResult.GetString(AuthToken);
                        // The sign-out happens after the token is read but before success is
                        // reported. If SignOut throws ApiException, the catch below reports an
                        // error, and the token is never delivered.
                        await SignOut(oneTapClient);
                        TrySetResult(new RequestExternalTokenResult(true, accessToken, null));
                        return;
                    }
                    catch (Android.Accounts.OperationCanceledException e)
                    {
                        _logger.Warn(e, $"CTXM-8514 Operation cancelled.");
                        TrySetErrorResult(new Error(nameof(Android.Accounts.OperationCanceledException), e.Message ?? ""));
                        return;
                    }
                    catch (AuthenticatorException e)
                    {
                        _logger.Warn(e, $"CTXM-8514 AuthenticatorException cancelled.");
                        TrySetErrorResult(new Error(nameof(AuthenticatorException), e.Message ?? ""));
                        return;
                    }
                    catch (ObjectDisposedException e)
                    {
                        _logger.Warn(e, $"CTXM-10202 ObjectDisposedException cancelled| isDisposed: {_isDisposed}");
                        TrySetErrorResult(new Error(nameof(ObjectDisposedException), e.Message ?? ""));
                        return;
                    }
                    catch (ApiException e)
                    {
                        _logger.Warn($"CTXM-17712 ApiException during SignOut, cancelled: {e.StatusCode}| isDisposed: {_isDisposed}");
                        TrySetErrorResult(new Error(nameof(ApiException), e.Message ?? ""));
                        return;
                    }
                }

                // Reached only when no future could be created. The code still signs out, then
                // reports failure.
                try
                {
                    await SignOut(oneTapClient);
                }
                catch (ApiException e)
                {
                    _logger.Warn($"CTXM-17712 ApiException during SignOut, cancelled: {e.StatusCode}| isDisposed: {_isDisposed}");
                    TrySetErrorResult(new Error(nameof(ApiException), e.Message ?? ""));
                }
                catch (ObjectDisposedException e)
                {
                    _logger.Warn(e, $"CTXM-10202 ObjectDisposedException cancelled| isDisposed: {_isDisposed}");
                    TrySetErrorResult(new Error(nameof(ObjectDisposedException), e.ToString()));
                }

                // If a sign-out exception above already set an error, this call has no effect
                // because the task is already completed.
                TrySetErrorResult(new Error("Can not get auth token"));
            }
        }

        /// <summary>
        /// Returns null when the account wrapper is invalid or AccountManager is unavailable.
        /// CreateAccessToken treats null as a failure to get a token.
        /// </summary>
        private IAccountManagerFuture? GetAuthTokenFuture(Account account)
        {
            if (!account.PeerReference.IsValid)
            {
                _logger.Warn($"CTXM-9699. Account is null. Usually that happens after TRIM MEMORY RunningCritical");
                return null;
            }
            var scope = GetScope();
            var activity = _uiThreadMainActivityProvider.MainActivity;
            if (activity is null)
            {
                TrySetErrorResult(new MainActivityAbsentError());
            }
            var accountManager = AccountManager.Get(Application.Context);
            if (accountManager is null)
            {
                return null;
            }

            // An empty name or type is only logged. The token request below still goes ahead.
            if (account.Name.IsNullOrEmpty())
            {
                _logger.Warn($"CTXM-9477. Account name is: '{account.Name.ToStringOrNullValue("<NULL>")}'");
            }

            if (account.Type.IsNullOrEmpty())
            {
                _logger.Warn($"CTXM-9477. Account type is: '{account.Type.ToStringOrNullValue("<NULL>")}'");
            }

            // The returned future is awaited in CreateAccessToken, with scope "oauth2:email" and
            // the current main activity.
            return accountManager.GetAuthToken(account, scope, null, activity, null, null);
        }

        /// <summary>
        /// Joins the scope list with spaces after the "oauth2:" prefix. With the single entry
        /// "email" the result is "oauth2:email".
        /// </summary>
        private static string GetScope()
        {
            var scopes = new[] { "email" };
            return "oauth2:" + string.Join(" ", scopes);
        }

        /// <summary>
        /// Signs out with whichever client matches the path that was used. On the One Tap path, an
        /// invalid client reference is only logged and the sign-out is skipped.
        /// </summary>
        private async Task SignOut(ISignInClient? oneTapClient)
        {
            if (_useOneTap)
            {
                if (oneTapClient != null)
                {
                    if (oneTapClient.PeerReference.IsValid == false)
                    {
                        _logger.Warn("CTXM-9699. OneTapClient reference is not valid. Usually that happens after TRIM MEMORY RunningCritical");
                        return;
                    }
                }
                _logger.Info($"_oneTapClient.SignOut()| isDisposed: {_isDisposed}");
                await oneTapClient?.SignOut();
            }
            else
            {
                _logger.Info($"CTXM-10202 googleApiClient.SignOutAsync()| isDisposed: {_isDisposed}");
                await _googleApiClient.SignOutAsync();
            }
        }

        /// <summary>
        /// Turns a cancel into the most specific error available, falling back to
        /// RequestCanceledError when the extras hold no readable status.
        /// </summary>
        private void ProcessCanceledActivityResult(BaseBundle extras)
        {
            if (!TryGetErrorMessageFromStatus(extras, out Error? error))
            {
                error = new RequestCanceledError();
            }

            TrySetErrorResult(error);
        }

        /// <summary>
        /// Succeeds only when the bundle holds a Statuses object under "googleSignInStatus". Its
        /// StatusCode is mapped through ResultCodeToErrorTranslator.
        /// </summary>
        private static bool TryGetErrorMessageFromStatus(BaseBundle bundle, [NotNullWhen(true)] out Error? error)
        {
            error = null;

            if (!bundle.ContainsKey("googleSignInStatus"))
            {
                return false;
            }

            var status = bundle.Get("googleSignInStatus") as Statuses;

            if (status is null)
            {
                return false;
            }

            error = ResultCodeToErrorTranslator.Translate(status.StatusCode);
            return true;
        }

        private void TrySetResult(RequestExternalTokenResult result)
        {
            _taskCompletionSource.TrySetResult(result);
        }

        /// <summary>
        /// Wraps an error as an unsuccessful RequestExternalTokenResult with no token.
        /// </summary>
        private void TrySetErrorResult(Error error)
        {
            TrySetResult(new RequestExternalTokenResult(false, null, error));
        }

        /// <summary>
        /// Marks the instance as disposed, which the log messages report, and releases the classic
        /// client if it was created. It does not complete the pending task.
        /// </summary>
        public void Dispose()
        {
            ThreadAssert.IsUI();
            _isDisposed = true;
            _googleApiClient?.Dispose();
            _logger.Info("CTXM-10202 _googleApiClient Disposed.");
        }
    }
}
