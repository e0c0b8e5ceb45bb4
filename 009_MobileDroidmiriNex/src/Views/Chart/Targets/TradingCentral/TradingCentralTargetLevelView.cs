/*
 * Composite view for one target level, whose layout holds a line level view and a details view.
 * The line view gets this view's own wrapper as its data context and runs its own bindings against
 * it. The details view is bound straight to the level type, price, pip text with title, panel
 * context and the wrapper's ShowActionSheetCommand as its select command.
 */
using Android.Content;
using Android.Views;
using Core.Binding.BindingContext;
using Core.Tools.Extensions;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Targets.TradingCentral.Levels;

namespace Mobile.Droid.miriNex.Views.Chart.Targets.TradingCentral
{
    public class TradingCentralTargetLevelView : BindableConstraintView<TradingCentralTargetLevelView, TradingCentralTargetLevelWrapperViewModel>
    {
        protected override int LayoutId { get; } = Resource.Layout.trading_central_target_level_view;

        public TradingCentralTargetLevelView(Context context) : base(context) { }

        public TradingCentralTargetLevelView(Context context, Android.Util.IAttributeSet attributeSet) : base(context, attributeSet) { }

        protected override void CreateBindings(BindingDescriptionSet<TradingCentralTargetLevelView, TradingCentralTargetLevelWrapperViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            // The generic arguments pass the wrapper itself (vm => vm) down typed as the base
            // wrapper, which is the type the child line view binds against.
            bindingSet
                .BindDataContext<TradingCentralTargetLevelView, TradingCentralTargetLevelWrapperViewModel, TradingCentralTargetLevelWrapperViewModel, TradingCentralLevelWrapperViewModel>(TargetLineLevelView, vm => vm)
                .BindOneWayNullifyOnDispose(TargetLineDetailsView, (v, value) => v.PanelContext = value, vm => vm.PanelContext)
                .BindOneWay(TargetLineDetailsView, (v, value) => v.TradingCentralLevelType = value, vm => vm.TradingCentralLevelViewModel.TradingCentralLevelType)
                .BindOneWay(TargetLineDetailsView, (v, value) => v.Price = value, vm => vm.TradingCentralLevelViewModel.Price)
                .BindOneWay(TargetLineDetailsView, (v, value) => v.Pips = value, vm => vm.PipsWithTitle)
                .BindOneWay(TargetLineDetailsView, (v, value) => v.SelectCommand = value, vm => vm.ShowActionSheetCommand);
        }

        /// <summary>
        /// Found by id on each access, like the details view below, so both ids have to exist in
        /// the target level layout.
        /// </summary>
        private TradingCentralTradingCentralLineLevelView TargetLineLevelView => FindViewById<TradingCentralTradingCentralLineLevelView>(Resource.Id.tradingCentralLineLevelView);

        private TradingCentralTargetLineDetailsView TargetLineDetailsView => FindViewById<TradingCentralTargetLineDetailsView>(Resource.Id.tradingCentralLineDetailsView);
    }
}
