using Core.Container;
using Mobile.Domain.Deals;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Apps.TradeApp.History;

/// <summary>
/// A row of the trade history: the closing deal it shows, which the list sorts by.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(IDealViewModel))]
public class DealViewModel : ViewModel, IDealViewModel
{
    public DealViewModel(IClosingLightDeal deal)
    {
        Deal = deal;
    }

    public IClosingLightDeal Deal { get; }
}
