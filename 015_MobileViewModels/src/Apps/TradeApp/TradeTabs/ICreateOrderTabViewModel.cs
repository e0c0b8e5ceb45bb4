/*
 * Order-creation tab with an active state and validation. It exposes thread-safe digits info and
 * needs an explicit Initialize call.
 */
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Validation;
using Mobile.ViewModels.ValueSources.Threading;
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Apps.TradeApp.TradeTabs;

public interface ICreateOrderTabViewModel : ITabViewModelWithActiveState, IViewModelWithValidation
{
    IThreadSafeValueSourceViewModel<DigitsInfo> DigitsInfoViewModel { get; }

    void Initialize();
}
