namespace Mobile.ViewModels.Instrumentation.Exceptions;
#if RELEASE
using System;
using Annotations;

/// <summary>
/// Exception type for wrapping unobserved task exception
/// to pass it to Application.OnUnhandledException event
/// </summary>
[UsedImplicitly]
public class UnobservedTaskExceptionToBeHandled : Exception
{
}
#endif
