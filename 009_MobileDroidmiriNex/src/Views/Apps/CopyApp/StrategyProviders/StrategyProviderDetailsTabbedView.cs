using Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details;

namespace Mobile.Droid.miriNex.Views.Apps.CopyApp.StrategyProviders
{
    /// <summary>
    /// A strategy provider's details page. All tab behaviour comes from the base class; this class only fixes the view
    /// model type.
    /// </summary>
    public class StrategyProviderDetailsTabbedView : BaseFullScreenTabbedFragment<StrategyProviderDetailsTabbedViewModel>
    {
    }
}
