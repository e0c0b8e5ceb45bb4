/*
 * Tries to open funds management in an external browser and tells whether it did.
 */
using Core.Tools.Cancellation;
using Mobile.Domain.Services.App;
using System;
using System.Threading.Tasks;

namespace Mobile.ViewModels.Services.Navigation;

public interface IOpenFundsManagementInExternalBrowserService
{
	Task<bool> TryOpenFundsManagementInExternalBrowser(AppKind appKind, object parameters, IPublicCancellationToken cancellationToken);
}
