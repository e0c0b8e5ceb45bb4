/*
 * Maps accounts deep links to trade app back stacks: a sign-in link opens account management, and
 * sign-up-demo or sign-up-live links open the matching account creation screen. ParseInternal
 * tries the three patterns in turn and returns the first non-null configuration. When none match
 * it returns a completed task with null, so the caller can tell the link was not handled. The
 * query parameters and cancellation token are ignored.
 */
using System.Collections.Specialized;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.Trade;
using Mobile.ViewModels.Accounts;
using Mobile.ViewModels.Apps.TradeApp.TradeTabs;
using Mobile.ViewModels.CreateAccount.Demo;
using Mobile.ViewModels.CreateAccount.Live;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.Infrastructure.DeepLinks.SpecificPrefixDeepLinkParsers;

public class AccountsDeepLinkParser : SpecificPrefixDeepLinkParserBase
{
    public const string Prefix = "accounts";

    private const string SignUpDemo = "sign-up-demo";
    private const string SignUpLive = "sign-up-live";
    private const string SignIn = "sign-in";

    /// <summary>
    /// Each pattern is anchored only at the end, so it matches any uri that ends with the segment,
    /// with or without one trailing slash. For example, both accounts/sign-in and accounts/sign-in/
    /// match, but accounts/sign-in/x does not.
    /// </summary>
    private readonly Regex _signInDeepLinkRegex = new("accounts\\/sign-in\\/?$");
    private readonly Regex _signUpDemoDeepLinkRegex = new("accounts\\/sign-up-demo\\/?$");
    private readonly Regex _signUpLiveDeepLinkRegex = new("accounts\\/sign-up-live\\/?$");

    /// <summary>
    /// Set once in the constructor; it decides only what a sign-in link opens.
    /// </summary>
    private readonly bool _isElronexBroker;

    public AccountsDeepLinkParser(bool isElronexBroker)
    {
        _isElronexBroker = isElronexBroker;
    }

    protected override Task<IBackStackConfiguration?> ParseInternal(
        string uri,
        NameValueCollection _,
        IPublicCancellationToken __)
    {
        return Task.FromResult(
            TryParseSignInDeepLink(uri)
            ?? TryParseSignUpDemoDeepLink(uri)
            ?? TryParseSignUpLiveDeepLink(uri));
    }

    private IBackStackConfiguration? TryParseSignInDeepLink(string uri)
    {
        if (!_signInDeepLinkRegex.IsMatch(uri))
        {
            return null;
        }

        return ComposeManageAccountsDeepLink();
    }

    private IBackStackConfiguration? TryParseSignUpLiveDeepLink(string uri)
    {
        if (!_signUpLiveDeepLinkRegex.IsMatch(uri))
        {
            return null;
        }

        return ComposeLiveAccountDeepLink();
    }

    private IBackStackConfiguration? TryParseSignUpDemoDeepLink(string uri)
    {
        if (!_signUpDemoDeepLinkRegex.IsMatch(uri))
        {
            return null;
        }

        return ComposeCreateDemoAccountLink();
    }

    /// <summary>
    /// When the flag is false, the back stack ends on ManageProfileViewModel. When it is true, the
    /// result is the trade app's default configuration with no extra screen.
    /// </summary>
    private IBackStackConfiguration ComposeManageAccountsDeepLink()
    {
        if (!_isElronexBroker)
        {
            return BackStackConfigurationFactory.TradeApp.Create<ManageProfileViewModel>();
        }

        return BackStackConfigurationFactory.TradeApp.Create();
    }

    private static IBackStackConfiguration ComposeCreateDemoAccountLink()
    {
        return BackStackConfigurationFactory.TradeApp.Create<CreateDemoAccountViewModel>();
    }

    private static IBackStackConfiguration ComposeLiveAccountDeepLink()
    {
        return BackStackConfigurationFactory.TradeApp.Create<CreateLiveAccountViewModel>();
    }
}
