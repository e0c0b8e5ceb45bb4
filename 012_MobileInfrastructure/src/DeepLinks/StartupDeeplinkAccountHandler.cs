/*
 * Logs in to a trader account named in a startup link's query. HandleAsync reads acc as the login
 * and plant as an optional qualifier. It skips links without a positive login and links naming the
 * last logged-in account, and otherwise calls LoginAsync. LoginAsync waits for the linked-account
 * repository to be ready, looks the account up and asks the connection manager to log in. It
 * throws AccountNotFoundStartupException when the account is missing or the login fails. All three
 * dependencies are lazy, so none is resolved for a link rejected at parsing.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Connection;
using Mobile.Domain.Extensions;
using Mobile.Domain.Promises;
using Mobile.Domain.Repositories.Account;
using Mobile.Infrastructure.Bootstrapper;
using Mobile.Infrastructure.Http;
using Mobile.ViewModels.Services;

namespace Mobile.Infrastructure.DeepLinks;

[Export(typeof(IStartupDeeplinkAccountHandler))]
public class StartupDeeplinkAccountHandler : IStartupDeeplinkAccountHandler
{
    private readonly Lazy<IConnectionManager> _connectionManager;
    private readonly Lazy<ILastLoggedInUserInformationService> _lastLoggedInUserInformationService;
    private readonly Lazy<ILoginableLinkedAccountRepository> _loginableLinkedAccountRepository;

    private static readonly ILogger _logger = LoggerFactory.GetClassLogger("StartupDeeplinkAccountHandler");

    public StartupDeeplinkAccountHandler(
        Lazy<IConnectionManager> connectionManager,
        Lazy<ILoginableLinkedAccountRepository> cloudCredentialsRepository,
        Lazy<ILastLoggedInUserInformationService> lastLoggedInUserInformationService)
    {
        _connectionManager = connectionManager;
        _loginableLinkedAccountRepository = cloudCredentialsRepository;
        _lastLoggedInUserInformationService = lastLoggedInUserInformationService;
    }

    public async Task HandleAsync(string link, IPublicCancellationToken cancellationToken)
    {
        if (!TryParseLogin(link, out var accountInfo))
        {
            _logger.Info($"Account info from ling is not valid. Link: {link}, Account info: {accountInfo} ");
            return;
        }

        // A link naming the last logged-in login ends here without starting a new login.
        if (accountInfo.AccountLogin == _lastLoggedInUserInformationService.Value.Login)
        {
            return;
        }

        await LoginAsync(accountInfo, cancellationToken);
    }

    private async Task LoginAsync(AccountInfo accountInfo, IPublicCancellationToken cancellationToken)
    {
        await _loginableLinkedAccountRepository.Value.ReadyAsync(cancellationToken);

        // An empty plant means lookup by login alone; otherwise the plant is passed along with the
        // login.
        var traderAccount =
            accountInfo.PlantId.IsNullOrEmpty()
            ? _loginableLinkedAccountRepository.Value.FindTraderAccount(accountInfo.AccountLogin)
            : _loginableLinkedAccountRepository.Value.FindTraderAccount(accountInfo.AccountLogin, accountInfo.PlantId);
        if (traderAccount == null)
        {
            throw new AccountNotFoundStartupException($"Trade account {accountInfo} not found");
        }

        _logger.Info("LoginAsync with CtId");

        var result = await LoginToServerAsync(traderAccount).ContinueInBackgroundWhenCancelled(cancellationToken);
        if (!result.Succeed)
        {
            throw new AccountNotFoundStartupException(result.ToString());
        }
    }

    private async Task<AuthenticationActionResult> LoginToServerAsync(ICIdTraderAccount account)
    {
        return await _connectionManager.Value.LoginToServerWithExistingAccount(account);
    }

    /// <summary>
    /// Returns false when acc is missing, not an integer or not above zero, and also when new Uri
    /// throws, for example on a relative link; the catch then sets an AccountInfo with login 0.
    /// Example: a link with acc=12345 and plant=p1 gives AccountInfo(12345, "p1") and true. A link
    /// with acc=abc leaves the login at 0 and gives false.
    /// </summary>
    private static bool TryParseLogin(string link, out AccountInfo accountInfo)
    {
        try
        {
            var parameters = PclHttpUtility.ParseQueryString(new Uri(link));

            var accountLogin = 0;
            if (parameters.TryGetValue("acc", out var accountLoginString))
            {
                int.TryParse(accountLoginString, out accountLogin);
            }

            parameters.TryGetValue("plant", out var plantId);
            // A missing plant becomes an empty string, which LoginAsync treats as a login-only
            // lookup.
            accountInfo = new AccountInfo(accountLogin, plantId ?? string.Empty);

            return accountInfo.AccountLogin > 0;
        }
        catch (Exception)
        {
            _logger.Info("Failed to parse login link " + link);

            accountInfo = new AccountInfo(0, string.Empty);

            return false;
        }
    }

    private record AccountInfo(int AccountLogin, string PlantId);
}
