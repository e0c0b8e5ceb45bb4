using Core.Binding.Core;
using Core.Container;
using Mobile.Domain.Deals;
using Mobile.ViewModels.Apps.TradeApp.History.DealDetails;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Apps.TradeApp.History;

/// <summary>
/// A row of the trade history: the closing deal it shows, which the list sorts by; a tap opens
/// the deal's details.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(IDealViewModel))]
public class DealViewModel : ViewModel, IDealViewModel
{
    public DealViewModel(IClosingLightDeal deal, INavigationService navigationService, IMobileRelayCommandFactory mobileRelayCommandFactory)
    {
        Deal = deal;
        ShowDetailsCommand = mobileRelayCommandFactory.Create(() =>
            navigationService.Push(typeof(DealDetailsViewModel), new DealDetailsViewModelParameters { DealId = deal.Id }));
    }

    public IClosingLightDeal Deal { get; }

    public IMobileCommand ShowDetailsCommand { get; }

    public override void Dispose()
    {
        ShowDetailsCommand.Dispose();
        base.Dispose();
    }
}
