/*
 * Maps an integer Google Play services result code to an app Error, logging a description first
 * when the code is a known one. NetworkError becomes OauthConnectionError. Canceled and the code
 * in UnknownStatusCode become RequestCanceledError. Every other code, named or not, becomes a
 * GoogleApiError carrying the raw code. MainActivityAbsentError is the error for when the main
 * activity cannot be obtained.
 */
using Android.Gms.Common.Apis;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.CId.ThirdPartyAuthentication;
using Mobile.Domain.Connection;
using System.Collections.Generic;

namespace Mobile.Droid.miriNex.Infrastructure.ThirdPartyAuthentication.Google
{
    public class MainActivityAbsentError : Error
    {
        public MainActivityAbsentError() : base("Cannot get Main Activity")
        {
        }
    }

    public static class ResultCodeToErrorTranslator
    {
        /// <summary>
        /// Checked only after the enum branch falls through, and treated as a cancellation rather
        /// than a GoogleApiError.
        /// </summary>
        private const int UnknownStatusCode = 12501;
        
        /// <summary>
        /// Entries logged here appear under the GoogleTokenReceiver logger name.
        /// </summary>
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(GoogleTokenReceiver));
        /// <summary>
        /// These descriptions are used only for logging. They are read through TryGetValue, so
        /// a ConnectionResults value without an entry here is simply not logged.
        /// </summary>
        private static readonly Dictionary<ConnectionResults, string> _connectionResultDescriptions = new()
        {
            { ConnectionResults.ApiUnavailable, "One of the API components you attempted to connect to is not available" },
            { ConnectionResults.Canceled, "The connection was canceled" },
            { ConnectionResults.DeveloperError, "The application is misconfigured" },
            { ConnectionResults.InternalError, "An internal error occurred" },
            { ConnectionResults.Interrupted, "An interrupt occurred while waiting for the connection complete." },
            { ConnectionResults.InvalidAccount, "The client attempted to connect to the service with an invalid account name specified" },
            { ConnectionResults.LicenseCheckFailed, "The application is not licensed to the user" },
            { ConnectionResults.NetworkError, "A network error occurred" },
            { ConnectionResults.ResolutionRequired, "Completing the connection requires some form of resolution" },
            { ConnectionResults.RestrictedProfile, "The current user profile is restricted and cannot use authenticated features" },
            { ConnectionResults.ServiceDisabled, "The installed version of Google Play services has been disabled on this device" },
            { ConnectionResults.ServiceInvalid, "The version of the Google Play services installed on this device is not authentic" },
            { ConnectionResults.ServiceMissing, "Google Play services is missing on this device" },
            { ConnectionResults.ServiceMissingPermission, "Google Play service doesn't have one or more required permissions" },
            { ConnectionResults.ServiceUpdating, "Google Play service is currently being updated on this device" },
            { ConnectionResults.ServiceVersionUpdateRequired, "The installed version of Google Play services is out of date" },
            { ConnectionResults.SignInFailed, "The client attempted to connect to the service but the user is not signed in" },
            { ConnectionResults.SignInRequired, "The client attempted to connect to the service but the user is not signed in" },
            { ConnectionResults.Timeout, "The timeout was exceeded while waiting for the connection to complete" }
        };

        public static Error Translate(int connectionResultCode)
        {
            // IsDefined guards the cast, so only named ConnectionResults values are described and
            // checked. A code with no enum member skips logging and both checks, so for example
            // 99999 goes on to the UnknownStatusCode test and then becomes GoogleApiError(99999).
            if (System.Enum.IsDefined(typeof(ConnectionResults), connectionResultCode))
            {
                var connectionResult = (ConnectionResults)connectionResultCode;
                if (_connectionResultDescriptions.TryGetValue(connectionResult, out var description))
                {
                    _logger.Info(description);
                }

                // Only NetworkError and Canceled get dedicated errors. Other named codes, even
                // those with descriptions, fall through to GoogleApiError.
                if (connectionResult == ConnectionResults.NetworkError)
                {
                    return new OauthConnectionError();
                }

                if (connectionResult == ConnectionResults.Canceled)
                {
                    return new RequestCanceledError();
                }
            }

            if (connectionResultCode == UnknownStatusCode)
            {
                return new RequestCanceledError();
            }

            // Carries the raw integer code for every code not matched above.
            return new GoogleApiError(connectionResultCode);
        }
    }
}
