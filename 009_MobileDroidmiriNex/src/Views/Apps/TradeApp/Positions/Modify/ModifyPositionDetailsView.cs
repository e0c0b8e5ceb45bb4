/*
 * Tab fragment that lays out position details as five cards from the ModifyPositionDetailsView
 * layout. Each card is found by its resource id. Each card's data context is a separate child view
 * model exposed by the tab view model. Apart from the base class bindings, that data context is
 * the only thing bound for each card.
 */
using Android.Runtime;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Views.Apps.TradeApp.Positions.Modify.Details;
using Mobile.Droid.Infrastructure.Views;
using Mobile.ViewModels.Apps.TradeApp.Positions.Modify.Tabs;
using Mobile.Droid.miriNex.Extensions;
using Android.Views;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.Positions.Modify;

public class ModifyPositionDetailsView : TabFragment<ModifyPositionDetailsTabViewModel>
{
    protected override int LayoutId => Resource.Layout.ModifyPositionDetailsView;

    /// <summary>
    /// Every card property calls FindViewById on each access, so each id must exist in the inflated
    /// layout for its binding to get a view.
    /// </summary>
    private PositionDetailsInfoCardView InfoCardView => FindViewById<PositionDetailsInfoCardView>(Resource.Id.InfoCardView);
    private PositionDetailsProtectionsCardView ProtectionsCardView => FindViewById<PositionDetailsProtectionsCardView>(Resource.Id.ProtectionsCardView);
    private PositionDetailsUnrealizedPnlCardView UnrealizedPnlCardView => FindViewById<PositionDetailsUnrealizedPnlCardView>(Resource.Id.UnrealizedPnlCardView);
    private PositionDetailsRealizedPnlCardView RealizedPnlCardView => FindViewById<PositionDetailsRealizedPnlCardView>(Resource.Id.RealizedPnlCardView);
    private PositionDetailsAdditionalInfoCardView AdditionalInfoCardView => FindViewById<PositionDetailsAdditionalInfoCardView>(Resource.Id.AdditionalInfoCardView);

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<ModifyPositionDetailsTabViewModel>, ModifyPositionDetailsTabViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        bindingSet.BindDataContext(InfoCardView, model => model.InfoCard);
        bindingSet.BindDataContext(ProtectionsCardView, model => model.ProtectionsCard);
        bindingSet.BindDataContext(UnrealizedPnlCardView, model => model.UnrealizedPnLCard);
        // The realized P&L card is bound to the ProfitCard property, because the view model
        // exposes no property named for realized P&L.
        bindingSet.BindDataContext(RealizedPnlCardView, model => model.ProfitCard);
        bindingSet.BindDataContext(AdditionalInfoCardView, model => model.AdditionalInfoCard);
    }
}
