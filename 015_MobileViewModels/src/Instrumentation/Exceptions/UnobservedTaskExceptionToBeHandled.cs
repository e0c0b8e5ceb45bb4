namespace Mobile.ViewModels.Instrumentation.Exceptions;
using System;
using JetBrains.Annotations;

/// <summary>
/// Exception type for wrapping unobserved task exception
/// to pass it to Application.OnUnhandledException event
/// </summary>
[UsedImplicitly]
public class UnobservedTaskExceptionToBeHandled : Exception
{
}
