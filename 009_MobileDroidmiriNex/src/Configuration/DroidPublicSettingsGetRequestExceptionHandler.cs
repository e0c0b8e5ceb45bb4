/*
 * Supplies the Android rule for which public settings request failures the base handler may skip:
 * unknown host, socket and Java I/O exceptions.
 */
using Java.IO;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Application.Configuration;
using Java.Net;
using System;

namespace Mobile.Droid.miriNex.Configuration;

public sealed class DroidPublicSettingsGetRequestExceptionHandler : PublicSettingsGetRequestExceptionHandlerBase
{
    public DroidPublicSettingsGetRequestExceptionHandler(IErrorReporter errorReporter, IBuildConfiguration buildConfiguration)
        : base(errorReporter, buildConfiguration)
    {
    }

    /// <summary>
    /// Every other exception type, including .NET ones, returns false.
    /// </summary>
    protected override bool CanBeSkipped(Exception exception) => exception is UnknownHostException or SocketException or IOException;
}
