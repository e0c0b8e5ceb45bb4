/*
 * Decides whether an exception matches one of four known Android conditions by its type plus
 * message, ToString or stack-trace text; DroidExceptionHandler treats a match as ignorable.
 */
using System;
using System.IO;
using System.Net.Sockets;

namespace Mobile.Droid.miriNex.Infrastructure.Instrumentation;

public class DroidIgnorableExceptionDetector
{
    public static bool IsExceptionIgnorable(Exception exception)
    {
        return IsExpectedWebViewException(exception) ||
               IsExpectedCantDeliverBroadcastException(exception) ||
               IsExpectedServerCertificateCustomValidatorException(exception) ||
               IsExpectedIOException(exception);
    }

    private static bool IsExpectedCantDeliverBroadcastException(Exception exception)
    {
        // The full ToString text is lower-cased, so "Can't Deliver Broadcast" in any casing
        // matches. Only a Java RuntimeException qualifies.
        return exception is Java.Lang.RuntimeException e && e.ToString().ToLower().Contains("can't deliver broadcast", StringComparison.InvariantCulture);
    }

    private static bool IsExpectedServerCertificateCustomValidatorException(Exception exception)
    {
        // A null stack trace makes the comparison false through the == true check.
        return exception is ArgumentException && exception.StackTrace?.Contains("Xamarin.Android.Net.ServerCertificateCustomValidator.TrustManager.VerifyHostname") == true;
    }

    private static bool IsExpectedWebViewException(Exception exception)
    {
        // Case-sensitive match, unlike the broadcast check.
        return exception is Java.Lang.RuntimeException e && e.ToString().Contains("No WebView installed");
    }

    private static bool IsExpectedIOException(Exception exception)
    {
        // Either exception type combined with either message fragment qualifies; both message
        // checks are ordinal and case-sensitive.
        return (exception is IOException || exception is SocketException) &&
               (exception.Message.Contains("net_io_readfailure") || exception.Message.Contains("Operation Canceled"));
    }
}
