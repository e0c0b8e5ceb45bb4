/*
 * Singleton that creates title collections for indicator panels. It forwards the panel context and
 * indicator repository to the long title collection factory with the boolean argument fixed to
 * false.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Panels.Indicators;

namespace Mobile.ViewModels.Chart.Panels.Title;

[Export(InstanceKind.Singleton, typeof(IIndicatorPanelTitleCollectionViewModelFactory))]
public class IndicatorPanelTitleCollectionViewModelFactory :
    IIndicatorPanelTitleCollectionViewModelFactory
{
    private readonly IPanelTitleCollectionViewModelLongFactory _panelTitleCollectionViewModelLongFactory;

    public IndicatorPanelTitleCollectionViewModelFactory(
        IPanelTitleCollectionViewModelLongFactory panelTitleCollectionViewModelLongFactory)
    {
        _panelTitleCollectionViewModelLongFactory = panelTitleCollectionViewModelLongFactory;
    }

    public IPanelTitleCollectionViewModel Create(
        IPanelContext panelContext, 
        IUIThreadIndicatorInstanceRepository uiThreadIndicatorInstanceRepository)
    {
        // Every collection from this factory gets that same false argument; only the context and
        // repository vary per call.
        return _panelTitleCollectionViewModelLongFactory.Create(false, panelContext, uiThreadIndicatorInstanceRepository);
    }
}
