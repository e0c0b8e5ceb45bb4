/*
 * Marks the equity stop-loss screen's validator. Beyond IAbstractValidator it is disposable, and
 * the screen that creates one disposes it.
 */
using System;
using Core.Container;
using JetBrains.Annotations;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.FundsManagement.EquityStopLoss;
using Mobile.Domain.Repositories;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.SetEquityStopLoss;

public interface ISetEquityStopLossViewModelValidator : IAbstractValidator, IDisposable
{
}
