/*
 * Signs in through CIdLoginTests.App against the shared StandInServers and registers a culture
 * service and a broker configuration. It then resolves the target loader from the container and
 * loads short-term targets for two aliases.
 */
using Core.BrokerConfiguration;
using Mobile.Domain.Localization;
using Mobile.Domain.Parameters;
using Mobile.Domain.Trading.Signals;
using Mobile.Domain.Trading.Signals.TradingCentral;

namespace Mobile.Infrastructure.Server.Tests;

/// <summary>
/// A Trading Central signal loaded through the program's loader from the account-server stand-in, after logging in:
/// its levels are in order, and the target is the second level beyond the pivot on the signal's side.
/// </summary>
public sealed class TradingCentralSignalTests : IClassFixture<StandInServers>
{
    /// <summary>
    /// IClassFixture gives one instance per test class, shared by every test here.
    /// </summary>
    private readonly StandInServers _servers;

    public TradingCentralSignalTests(StandInServers servers)
    {
        _servers = servers;
    }

    [StandInsFact]
    public async Task The_signal_of_a_symbol_has_ordered_levels_and_a_target_on_its_side()
    {
        using var app = new CIdLoginTests.App(_servers);
        app.Container.RegisterInstance(Fake.Of<ICurrentCultureService>(("GetCurrentCultureName", "en")));
        app.Container.RegisterInstance(Fake.Of<IBrokerConfigurationRepository>(
            ("CurrentBrokerConfiguration", new BrokerConfiguration { ImmutableSimplifiedName = "cysarelmarkets" })));
        // Sign-in finishes before the loader is resolved and run.
        await app.RunAsync(manager => manager.SignInWithCredentials(StandInServers.UserLogin, StandInServers.UserPassword, keepLoggedIn: false));

        var result = await app.RunAsync(async _ => await app.Container.Resolve<ITradingCentralTargetLoader>()
            .LoadAsync(["EURUSD", "NOSUCH"], TargetTerm.ShortTerm, CancellationToken.None));

        // Only EURUSD comes back; NOSUCH yields no entry, so the success holds a single datum.
        var data = Assert.Single(Assert.IsType<TradingCentralTargetDownloadResult.Success>(result).Data);
        var target = new TradingCentralTarget("EURUSD", TargetTerm.ShortTerm);
        target.Update(data);
        Assert.Equal("EURUSD", data.SymbolAlias);
        // The supports reversed, followed by the resistances, must already be in ascending order.
        // For example, supports 1.08, 1.07 and resistances 1.09, 1.10 give 1.07, 1.08, 1.09, 1.10.
        Assert.Equal(data.SupportLevels.Reverse().Concat(data.ResistanceLevels).Order(), data.SupportLevels.Reverse().Concat(data.ResistanceLevels));
        // IsRising == true counts a null direction as falling. Rising takes the first support as
        // pivot and the second resistance as target; falling takes the reverse.
        Assert.Equal(target.IsRising == true ? (data.SupportLevels[0], data.ResistanceLevels[1]) : (data.ResistanceLevels[0], data.SupportLevels[1]),
            (target.Pivot, target.TargetPrice.Value));
    }
}
