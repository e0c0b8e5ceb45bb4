/*
 * Builds a panel's title collection from its context and indicator repository. addSpotPricesTitle
 * controls whether a spot prices title is included.
 */
using Core.Container;
using System;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Panels.Indicators;

namespace Mobile.ViewModels.Chart.Panels.Title
{
    public interface IPanelTitleCollectionViewModelLongFactory
    {
        IPanelTitleCollectionViewModel Create(bool addSpotPricesTitle, IPanelContext panelContext, IUIThreadIndicatorInstanceRepository uiThreadIndicatorInstanceRepository);
    }
}
