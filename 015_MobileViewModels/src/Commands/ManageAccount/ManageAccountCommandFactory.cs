using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.CId.Configurations;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.Services.Browser;

namespace Mobile.ViewModels.Commands.ManageAccount;

using LocalizedStrings = Mobile.LocalizedStrings.MobileStrings;

/// <summary>
/// The profile screen's commands: the credentials page (ManageCredentialsCommand), and the account server's profile,
/// sessions and notifications pages, each opened in the in-app browser with a one-time token.
/// </summary>
[Export(typeof(IManageAccountCommandFactory))]
public sealed class ManageAccountCommandFactory(
    Func<ManageCredentialsCommand> manageCredentialsCommandFactory,
    ICIdUrlService cIdUrlService,
    IBrowserService browserService,
    IPrivateCancellationTokenFactory privateCancellationTokenFactory) : IManageAccountCommandFactory
{
    public IManageAccountCommand CreateManageCredentialsCommand() => manageCredentialsCommandFactory();

    public IManageAccountCommand CreateManageCtidCommand() => Create(cIdUrlService.GetManageCtidUrl, () => LocalizedStrings.Profile);

    /// <summary>
    /// The sessions page lists the sessions; a session id is not part of its address, so every call opens the list.
    /// </summary>
    public IManageAccountCommand CreateManageSessionsCommand(string sessionId) =>
        Create(cIdUrlService.GetManageSessionUrl, () => LocalizedStrings.ManageAccountsView_ActiveSessions);

    public IManageAccountCommand CreateNotificationsCommand() => Create(cIdUrlService.GetNotificationsUrl, () => LocalizedStrings.Notifications);

    private IManageAccountCommand Create(Func<IPublicCancellationToken, Task<GetUrlActionResult>> getUrl, Func<string> title) =>
        new OpenAccountPageCommand(getUrl, title, browserService, privateCancellationTokenFactory.Create());

    private sealed class OpenAccountPageCommand(
        Func<IPublicCancellationToken, Task<GetUrlActionResult>> getUrl,
        Func<string> title,
        IBrowserService browserService,
        IPrivateCancellationToken privateCancellationToken) : AsyncMobileCommandBase(true), IManageAccountCommand
    {
        protected override async Task ExecuteForMainThread()
        {
            // A page whose address cannot be made (no session or token) opens nothing, as the credentials page.
            var result = await getUrl(privateCancellationToken.PublicToken).HandleCancellation();
            if (result != null && result.Succeed)
            {
                browserService.OpenBrowser(result.Url.NotNull(), title());
            }
        }

        public override void Dispose()
        {
            privateCancellationToken.Cancel();
            base.Dispose();
        }
    }
}
