/*
 * Builds the email alert and margin call alert view model collections, reports readiness and can
 * be disposed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Mobile.Domain.Application.Ready;

namespace Mobile.ViewModels.Settings.Alerts;

public interface IPushAndEmailAlertViewModelCollectionFactory : IReadyStatusProviderExtended, IDisposable
{
	IReadOnlyCollection<IEmailAlertViewModel> CreateAlerts();
	IReadOnlyCollection<IMarginCallEmailAlertViewModel> CreateMarginCallAlerts();
}
