using Core.BrokerConfiguration;
using Core.Container;
using Core.GuiSettings.Model.FundsManagement;
using Core.Protobuf.Server.Interfaces;
using Core.Protobuf.Social;
using Core.Tools.Application.Configuration;
using Core.Tools.Cancellation;
using Core.Tools.TimeoutHelpers;
using Mobile.Domain.Algo;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Themes;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.CId.Configurations;
using Mobile.Domain.GuiSettings;
using Mobile.Domain.User;
using Mobile.Infrastructure.CId;
using Mobile.Domain.Connection;
using Mobile.Domain.Parameters;
using Mobile.Domain.Persistence;
using Mobile.Domain.Localization;
using Mobile.Domain.Plugin;
using Mobile.Domain.Social;
using Mobile.Infrastructure.Plugin;
using Mobile.Infrastructure.WebView;
using Mobile.Infrastructure.WebView.Route;
using Mobile.Infrastructure.Server.GuiSettings.Infrastructure;
using Mobile.Infrastructure.Server.Repositories.Social.InviteLinks;
using Mobile.ViewModels.Plugins.Store;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Tests;

namespace Mobile.Infrastructure.Tests;

/// <summary>
/// The broker's funds pages, which the account server's GUI settings name (deposit, withdrawal), and the web apps that
/// the social part of the account server turns on, through the program's own services against an
/// account connection that answers as the test says: the algo app (the algo access list), the invite app (the user's
/// partner) and the plugins (the web plugins among the algorithms the user has).
/// </summary>
public class WebAppsTests
{
    private readonly ExportContainer _container = new([typeof(PluginLoader).Assembly, typeof(MySponsorLoader).Assembly, typeof(IPluginRepository).Assembly, typeof(PublicCancellationToken).Assembly]);
    private Func<object, (object Response, Error Error)> _answer = _ => (null, new Error("NOT_SERVED"));

    public WebAppsTests()
    {
        _container.RegisterInstance(CopyTradingTests.AnsweringCommunicator.Create(request => _answer(request)));
        _container.RegisterInstance(Stub.Of<IBuildConfiguration>(("IsAutomateEnabled", true), ("InviteRequestsTimeout", 1)));
        _container.RegisterInstance(Stub.Of<IBrokerConfigurationRepository>(("CurrentBrokerConfiguration",
            new BrokerConfiguration { IsAutomateEnabled = true, PlantId = "live" }), ("IsReady", true)));
        _container.RegisterInstance<ITaskCompletionSourceService>(new TaskCompletionSourceService());
        _container.RegisterInstance(new PluginsMemento());
        _container.RegisterInstance(new AlgoAppEnabilityMemento());
        _container.RegisterInstance(Stub.Of<IPersistenceService>());
    }

    [Fact]
    public async Task The_deposit_and_withdrawal_links_are_the_pages_that_the_gui_settings_name()
    {
        var json = """
            { "Core.GuiSettings.Model.FundsManagement.FundsManagementSettingsSection": {
                "DemoDepositWithdrawal": { "OpenWebPage": true, "WithdrawalUrl": "https://pages.example/demo-withdrawal" },
                "DepositWireTransfer": { "OpenWebPageUrl": "https://pages.example/deposit" } } }
            """;
        var section = (FundsManagementSettingsSection)new GuiSettingsJsonFormatter().Deserialize(System.Text.Encoding.UTF8.GetBytes(json))
            .GetSection(typeof(FundsManagementSettingsSection));
        var urls = new CIdUrlService(Stub.Of<IBuildConfiguration>(), Stub.Of<IPlatformKindProvider>(), Stub.Of<IThemeProvider>(), Stub.Of<ICIdLoggedInUserService>(),
            Stub.Of<ICurrentTraderAccountProvider>(), Stub.Of<IGuiSettings<FundsManagementSettingsSection>>(("IsReady", true), ("Section", section)),
            _container.Resolve<ICIdCommunicator>(), Stub.Of<IRequestOneTimeAuthTokenService>());

        Assert.Equal("https://pages.example/deposit", (await urls.GetLiveDepositUrl(PublicCancellationToken.None)).Url);
        Assert.Equal("https://pages.example/demo-withdrawal", (await urls.GetDemoWithdrawalUrl(PublicCancellationToken.None)).Url);
        // A page the settings do not name: no link (the app says so instead of opening a page).
        Assert.Equal(GetUrlActionError.NotReady, (await urls.GetDemoDepositUrl(PublicCancellationToken.None)).Error);
    }

    private static ProtoSLAlgoAccessListRes Access(params long[] ids)
    {
        var access = new ProtoSLAlgoAccessListRes();
        access.Access.AddRange(ids.Select(id => new ProtoSLAlgoAccess { AlgorithmId = id, AccessType = ProtoSLAlgoAccessType.INVITE }));
        return access;
    }

    [Fact]
    public async Task The_algo_app_is_enabled_once_the_access_list_grants_an_algorithm()
    {
        _answer = request => request is ProtoSLAlgoAccessListReq ? (Access(501), null) : (null, new Error("NOT_SERVED"));
        var memento = _container.Resolve<AlgoAppEnabilityMemento>();

        var enabled = await _container.Resolve<IAlgoAppEnabilityProvider>().TryWaitForBecomeEnabled(PublicCancellationToken.None);

        Assert.True(enabled);
        Assert.True(memento.IsEnabled);
    }

    [Fact]
    public async Task The_sponsor_info_gives_the_partner_and_its_settings()
    {
        _answer = request => request is ProtoSLGetMyPartnerReq { PlantId: "live" }
            ? (new ProtoSLGetMyPartnerRes { Nickname = "alice", BrokerReferralLink = "https://pages.example/referral", Settings = new ProtoSLPartnerSettings { ShowMyPartnerProfileSection = true } }, null)
            : (null, new Error("NOT_SERVED"));
        var sponsors = _container.Resolve<ISponsorInfoRepository>();

        Assert.True(await sponsors.TryWaitForSponsorInfoLoading(PublicCancellationToken.None));
        Assert.Equal(("alice", true, false), (sponsors.SponsorInfo.PartnerNickname, sponsors.SponsorInfo.SponsorSettings.ShowMyPartnerProfileSection, sponsors.UseReferralLinkForDeposit));
    }

    [Fact]
    public async Task The_plugins_are_the_web_plugins_the_user_has_with_the_pages_of_their_metadata()
    {
        _answer = request => request switch
        {
            ProtoSLAlgoAccessListReq => (Access(501, 502), null),
            ProtoSLAlgoSearchReq search => (Search(search.AlgorithmId), null),
            _ => (null, new Error("NOT_SERVED")),
        };
        var plugins = _container.Resolve<IPluginRepository>();

        await _container.Resolve<IPluginLoader>().Load();

        var plugin = Assert.Single(plugins.Plugins);
        Assert.Equal((502L, "Calculator", "alice"), (plugin.Id, plugin.Title, plugin.DeveloperNickName));
        Assert.Equal("https://pages.example/calc", plugin.GetUrl(PluginPlacement.TradeAppBottomSheet));
        Assert.Null(plugin.GetUrl(PluginPlacement.SymbolOverviewEmbedded));
    }

    [Fact]
    public void The_plugin_store_opens_at_the_build_s_address_with_the_theme_the_language_and_the_login_token()
    {
        var container = new ExportContainer([typeof(PluginStoreUrlValueSource).Assembly, typeof(ILanguageRepository).Assembly]);
        container.RegisterInstance(Stub.Of<IBuildConfiguration>(("WebViewPluginStoreUrl", "https://store.example/web-plugins")));
        container.RegisterInstance(Stub.Of<ICIdLoggedInUserService>());
        container.RegisterInstance(Stub.Of<ICIdLoginPersistenceService>(("TryGetAuthToken", (Func<object[], object>)(args => { args[0] = "t0k3n"; return true; }))));
        container.RegisterInstance(Stub.Of<ICurrentCultureService>(("GetCurrentCultureName", "ru-RU")));
        container.RegisterInstance(Stub.Of<IThemeProvider>(("MainThreadTheme", Theme.Dark)));
        container.RegisterInstance(Stub.Of<IPlatformKindProvider>());
        container.RegisterInstance(Stub.Of<IShowDevelopmentFeatures>());

        Assert.Equal("https://store.example/web-plugins?theme=dark&lang=ru&token=t0k3n", container.Resolve<IPluginStoreUrlValueSource>().Value);
    }

    private static ProtoSLAlgoSearchRes Search(long[] ids)
    {
        var found = new ProtoSLAlgoSearchRes();
        found.AlgoInfo.Add(new ProtoSLAlgoInfo { AlgoInfo = new ProtoSLUpdatableAlgoInfo { AlgorithmId = 501, Type = ProtoSLAlgoType.BOT, ProductTitle = "Bot" }, NickName = "alice" });
        found.AlgoInfo.Add(new ProtoSLAlgoInfo
        {
            AlgoInfo = new ProtoSLUpdatableAlgoInfo { AlgorithmId = 502, Type = ProtoSLAlgoType.WEB_PLUGIN, ProductTitle = "Calculator" }, NickName = "alice",
            Metadata = """{ "WebViewPlugin": { "Placements": [ { "Placement": "TRADE_TAB_BOTTOM_SHEET", "Url": "https://pages.example/calc", "Size": "M" } ] } }""",
        });
        found.AlgoInfo.RemoveAll(a => !ids.Contains(a.AlgoInfo.AlgorithmId));
        return found;
    }

    [Fact]
    public void A_web_view_message_whose_type_is_not_text_has_no_route()
    {
        Assert.Equal(WebViewPostMessageRoute.Unknown, new WebViewMessageRouteParser().Parse("""{ "type": 5 }"""));
    }
}
