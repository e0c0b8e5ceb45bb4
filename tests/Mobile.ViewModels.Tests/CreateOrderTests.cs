using Core.Container;
using Core.Tools;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Context;
using Mobile.Domain.Listeners;
using Mobile.Domain.Localization;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Controls.SizeControl;
using Mobile.ViewModels.Controls.SizeControl.PredefinedSizes;
using Mobile.ViewModels.Controls.SizeControl.UnitsControl;

namespace Mobile.ViewModels.Tests;

/// <summary>
/// The new-order page's editors, made by the program's container: the size in units is checked
/// against the symbol's limits as it is typed, and the order's size follows it (EURUSD-like symbol, 1,000 to 10,000,000 units in steps of 1,000).
/// </summary>
public class CreateOrderTests
{
    private readonly ExportContainer _container = new([typeof(UnitsViewModelFactory).Assembly, typeof(SizeContext).Assembly]);

    public CreateOrderTests()
    {
        InfrastructureServices.MainThreadDispatcher ??= Stub.Of<IMainThreadDispatcher>();
        // The preset sizes of the drop-down and the account are not looked at here.
        _container.RegisterInstance(Stub.Of<IPredefinedSizesSourceFactory>(("CreatePredefinedUnitsSource", Stub.Of<IPredefinedSizesSource>())));
        _container.RegisterInstance(Stub.Of<ITradingAccountInfoRepository>(
            ("TradingAccountInfo", Stub.Of<ITradingAccountInfo>(("UpdatedEvent", Stub.Of<IEvent<IUpdatedEventListener>>())))));
        _container.RegisterInstance(Stub.Of<IBuildConfiguration>());
        _container.RegisterInstance(Stub.Of<IAssetClassRepository>());
        _container.RegisterInstance(Stub.Of<ICurrentCultureService>(("CurrentCultureChangedEvent", Stub.Of<IEvent<ICurrentCultureChangedListener>>())));
    }

    [Fact]
    public void A_size_under_the_symbol_s_minimum_is_flagged_as_it_is_typed()
    {
        var symbol = new SymbolContext(TestSymbols.Create(bid: 1.10000m, ask: 1.10020m));
        var size = new SizeContext(Size.FromVolume(10_000m, 100_000m), DefaultOrderSizeGroup.Order);
        using var units = (AbstractSizeViewModel)_container.Resolve<IUnitsViewModelFactory>().Create(size, symbol);

        var changed = new List<string>();
        units.PropertyChanged += (_, e) => changed.Add(e.PropertyName);

        // The field and the validation follow the size through its change notice (the validation runs on the main thread's queue).
        units.Value = 0m;
        Assert.Contains(nameof(units.Value), changed);
        units.RefreshErrors();
        Assert.Equal(string.Format(MobileStrings.TheMinimumValueIs_0, 1_000m), units.Errors[nameof(units.Value)]);

        units.Value = 2_000m;
        units.RefreshErrors();
        Assert.Equal(2_000m, size.Value.Volume);
        Assert.False(units.HasErrors);
    }
}
