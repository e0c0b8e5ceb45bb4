/*
 * Sorts network exceptions so that expected connection failures are logged as info or warnings and
 * only unexpected ones are logged as errors. Handle first unwraps the exception with
 * GetRealException and then runs the TryHandle methods in a fixed order. The first method that
 * recognizes the exception logs it and ends the chain, and anything that no method matches is
 * logged at error level. The matching uses the public error-code sets and message fragments held
 * in static fields. TryHandleObjectDisposedException is a separate entry point that callers use
 * for disposed network or SSL objects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Security.Authentication;
using System.Security.Cryptography;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;

namespace Mobile.Connection.Connection.Sockets;

public static class NetworkErrorHandler
{
    /// <summary>
    /// Socket error codes treated as ordinary connectivity failures: HandleSocketException returns
    /// without logging anything for them. The set is a shared mutable HashSet, so adding a code
    /// changes the behaviour for every caller.
    /// </summary>
    public static readonly HashSet<SocketError> IgnoredSocketErrorCodes = new()
    {
        SocketError.WouldBlock,
        SocketError.TimedOut,
        SocketError.NetworkDown,
        SocketError.ConnectionReset,
        SocketError.AddressNotAvailable,
        SocketError.HostUnreachable,
        SocketError.HostNotFound,
        SocketError.NetworkUnreachable,
        SocketError.InvalidArgument,
        SocketError.ConnectionRefused,
        SocketError.ProtocolType,
        SocketError.OperationAborted,
        SocketError.ConnectionAborted
    };

    /// <summary>
    /// This code is also in IgnoredSocketErrorCodes, so a WouldBlock socket error is never logged
    /// by HandleSocketException.
    /// </summary>
    public const SocketError NotFatalSocketError = SocketError.WouldBlock;

    /// <summary>
    /// WebSocket error codes that make TryHandleIgnoredWebSocketException treat a
    /// WebSocketException as expected.
    /// </summary>
    private static readonly HashSet<WebSocketError> _ignoredWebSocketErrorCodes = new()
    {
        WebSocketError.ConnectionClosedPrematurely,
        WebSocketError.InvalidState,
        WebSocketError.Faulted
    };

    /// <summary>
    /// Checked after IgnoredSocketErrorCodes; a match here also skips logging entirely.
    /// </summary>
    public static readonly SocketError[] AfterBackgroundStateIgnoredSocketErrorCodes =
    {
        SocketError.Shutdown,
        SocketError.NotConnected,
        SocketError.NotSocket
    };

    /// <summary>
    /// Substrings matched with an ordinal, case-sensitive Contains against the message of an
    /// IOException and also of a WebSocketException, so a message such as "read failed: net_io_eof"
    /// matches.
    /// </summary>
    public static readonly string[] IgnoredIOExceptionMessages =
    {
        "Authentication failed because the remote party has closed the transport stream",
        "Remote prematurely closed connection",
        "The requested address is not valid in this context",
        "Connection closed",
        "net_io_encrypt",
        "net_io_decrypt",
        "net_io_eof"
    };

    /// <summary>
    /// Substrings matched the same case-sensitive way against an InvalidOperationException message.
    /// </summary>
    public static readonly string[] IgnoredInvalidOperationExceptionMessages =
    {
        "This operation is only allowed using a successfully authenticated context",
        "Internal error"
    };

    /// <summary>
    /// Full type names compared against an AuthenticationException's inner exception, so no
    /// reference to those TLS types is needed.
    /// </summary>
    private const string MonoSecurityInterfaceTlsException = "Mono.Security.Interface.TlsException";
    private const string MonoBtlsMonoBtlsException = "Mono.Btls.MonoBtlsException";

    /// <summary>
    /// Looks for an ObjectDisposedException through FindInnerException. It returns true after an
    /// info log only when the disposed object is a NetworkStream or SafeSslHandle. If none is
    /// found, the null ObjectName fails the pattern, nothing is logged, and the caller must handle
    /// the exception itself.
    /// </summary>
    public static bool TryHandleObjectDisposedException(Exception exception, string errorMessage, ILogger externalLogger)
    {
        var innerException = exception.GetRealException().FindInnerException<ObjectDisposedException>();

        if (innerException?.ObjectName is not ("System.Net.Sockets.NetworkStream" or "System.Net.SafeSslHandle"))
            return false;
        
        externalLogger.Info(innerException, errorMessage);
        return true;
    }

    public static void Handle(Exception exception, string errorMessage, ILogger externalLogger)
    {
        // Order matters here: the socket check runs first, so any exception from which
        // FindInnerException yields a SocketException is classified by its error code, even if a
        // later check would have matched its message.
        var exceptionToHandle = exception.GetRealException();

        if (TryHandleAsSocketException(exceptionToHandle, errorMessage, externalLogger))
            return;

        if (TryHandleAsIOException(exceptionToHandle, errorMessage, externalLogger))
            return;

        if (TryHandleAsAuthenticationException(exceptionToHandle, errorMessage, externalLogger))
            return;

        if (TryHandleInvalidOperationException(exceptionToHandle, errorMessage, externalLogger))
            return;

        if (TryHandleMobileSslStreamIgnorableException(exceptionToHandle, errorMessage, externalLogger))
            return;

        if (TryHandleWebSocketClosedException(exceptionToHandle, errorMessage, externalLogger))
            return;

        if (TryHandleIgnoredWebSocketException(exceptionToHandle, errorMessage, externalLogger))
            return;
        
        if (TryHandleCryptographicException(exceptionToHandle, errorMessage, externalLogger))
            return;

        // Reached only when no check matched; this is the only error-level log in Handle itself.
        externalLogger.Error(exceptionToHandle, errorMessage);
    }

    /// <summary>
    /// Returns true whenever a SocketException is found, even if HandleSocketException logs
    /// nothing, so ignored socket codes end the chain silently.
    /// </summary>
    private static bool TryHandleAsSocketException(Exception exception, string errorMessage, ILogger logger)
    {
        var socketException = exception.FindInnerException<SocketException>();

        if (socketException is not null)
            HandleSocketException(socketException, errorMessage, logger);

        return socketException is not null;
    }

    private static void HandleSocketException(SocketException socketException, string errorMessage, ILogger externalLogger)
    {
        if (IgnoredSocketErrorCodes.Contains(socketException.SocketErrorCode))
            return;

        if (AfterBackgroundStateIgnoredSocketErrorCodes.Contains(socketException.SocketErrorCode))
            return;

        // A code found in neither set, such as SocketError.AccessDenied, gets a warning with the
        // exception and a separate error line naming the code.
        externalLogger.Warn(socketException, errorMessage);
        externalLogger.Error($"SocketErrorCode: [{socketException.SocketErrorCode}] {socketException.Message}");
    }

    /// <summary>
    /// Matches only an AuthenticationException that has a non-null inner exception whose full type
    /// name is one of the two TLS names; the test is applied to the unwrapped exception itself, not
    /// to a deeper chain.
    /// </summary>
    private static bool TryHandleAsAuthenticationException(Exception exception, string errorMessage, ILogger externalLogger)
    {
        if (exception is AuthenticationException { InnerException: { } innerException }
            && innerException.GetType().FullName is
                MonoSecurityInterfaceTlsException
                or MonoBtlsMonoBtlsException)
        {
            externalLogger.Warn(exception, errorMessage);
            return true;
        }

        return false;
    }

    private static bool TryHandleAsIOException(Exception exception, string errorMessage, ILogger externalLogger)
    {
        // The exception must itself be an IOException or a subclass of it. Only the caller's
        // message is logged, not the exception, so no stack trace is written.
        var isSpecificException = exception is IOException &&
                                  IgnoredIOExceptionMessages.Any(exception.Message.Contains);

        if (isSpecificException)
        {
            externalLogger.Warn(
                "Specific IOException has been handled. Report will not be sent to obdaVia. Error message: " +
                errorMessage);
        }

        return isSpecificException;
    }

    private static bool TryHandleInvalidOperationException(Exception exception, string errorMessage, ILogger logger)
    {
        // Same pattern as the IOException check, using the InvalidOperationException fragments.
        var isSpecificException = exception is InvalidOperationException &&
                                  IgnoredInvalidOperationExceptionMessages.Any(exception.Message.Contains);

        if (isSpecificException)
        {
            logger.Warn(
                "Specific InvalidOperationException has been handled. Report will not be sent to obdaVia. Error message: " +
                errorMessage);
        }

        return isSpecificException;
    }

    /// <summary>
    /// Any MobileSslStreamIgnorableException, such as the one WebSocketSslStream throws when the
    /// socket is not open, is downgraded to a warning.
    /// </summary>
    private static bool TryHandleMobileSslStreamIgnorableException(Exception exception, string errorMessage,
        ILogger logger)
    {
        var isSpecificException = exception is MobileSslStreamIgnorableException;

        if (exception is MobileSslStreamIgnorableException)
        {
            logger.Warn(
                "MobileSslStreamIgnorableException has been handled. Report will not be sent to obdaVia. Error message: " +
                errorMessage);
        }

        return isSpecificException;
    }
    
    /// <summary>
    /// Catches the exception that WebSocketSslStream.ReadAsync throws on a close frame.
    /// </summary>
    private static bool TryHandleWebSocketClosedException(Exception exception, string errorMessage,
        ILogger logger)
    {
        var isSpecificException = exception is WebSocketClosedException;

        if (exception is WebSocketClosedException)
        {
            logger.Warn(
                "WebSocketClosedException has been handled. Report will not be sent to obdaVia. Error message: " +
                errorMessage);
        }

        return isSpecificException;
    }
    
    private static bool TryHandleIgnoredWebSocketException(Exception exception, string errorMessage,
        ILogger logger)
    {
        // Matches a WebSocketException either by error code or by one of the IOException message
        // fragments. Unlike the IOException and InvalidOperationException checks, its warning
        // includes the exception itself.
        var isSpecificException = exception is WebSocketException webSocketException &&
                                  (_ignoredWebSocketErrorCodes.Contains(webSocketException.WebSocketErrorCode) ||
                                   IgnoredIOExceptionMessages.Any(webSocketException.Message.Contains));

        if (isSpecificException)
        {
            logger.Warn(exception,
                "WebSocketException has been handled. Report will not be sent to obdaVia. Error message: " +
                errorMessage);
        }

        return isSpecificException;
    }
    
    private static bool TryHandleCryptographicException(Exception exception, string errorMessage,
        ILogger logger)
    {
        // Every CryptographicException is treated as expected, whatever its message says.
        var isSpecificException = exception is CryptographicException;

        if (exception is CryptographicException)
        {
            logger.Warn(
                "CryptographicException has been handled. Report will not be sent to obdaVia. Error message: " +
                errorMessage);
        }

        return isSpecificException;
    }
}
