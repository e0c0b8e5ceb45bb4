/*
 * Shows the chart's indicators in an expandable recycler view that the user can reorder by
 * dragging. OnLayoutCreated builds the rearrange callback and an ItemTouchHelper around it.
 * CreateBindings then gives that helper to the item template selector, so group rows can start
 * drags, and links the callback's IsDragging to the view model's IsMoving. CreateBindings expects
 * both objects to exist already, so OnLayoutCreated has to run first. OnLayoutDestroy disposes
 * both.
 */
using System.Linq.Expressions;
using Android.App;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Core.Binding.Bindings;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.Alerts;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.Droid.miriNex.Views.Extensions;
using Mobile.ViewModels.Chart.IndicatorList;
using Mobile.ViewModels.Controls.Alerts;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.Droid.miriNex.Views.Chart.Indicators
{
    public class IndicatorCollectionView : BaseFullScreenFragment<IIndicatorCollectionViewModel>
    {
        /// <summary>
        /// Set in OnLayoutCreated; the null! only quiets the nullability checker until then.
        /// </summary>
        private IndicatorCollectionViewCallback _indicatorCollectionViewCallback = null!;
        private ItemTouchHelper _itemTouchHelper = null!;

        private DecoratedExpandableRecyclerView DecoratedExpandableRecyclerView => FindViewById<DecoratedExpandableRecyclerView>(Resource.Id.DecoratedExpandableRecyclerView);
        private TextView TooltipText => FindViewById<TextView>(Resource.Id.TooltipText);
        private AlertsPanelView ChartAlertsPanelView => FindViewById<AlertsPanelView>(Resource.Id.ChartAlertsPanelView);

        protected override int LayoutId => Resource.Layout.IndicatorCollectionFragment;

        protected override void OnLayoutCreated()
        {
            base.OnLayoutCreated();

            _indicatorCollectionViewCallback = new IndicatorCollectionViewCallback();
            // The helper handles the drag gestures. It asks the callback through CanDropOver and
            // OnMove whether each step of a move is allowed.
            _itemTouchHelper = new ItemTouchHelper(_indicatorCollectionViewCallback);
            _itemTouchHelper.AttachToRecyclerView(DecoratedExpandableRecyclerView);
        }

        protected override void CreateBindings(View view, Core.Binding.BindingContext.BindingDescriptionSet<BaseFragment<IIndicatorCollectionViewModel>, IIndicatorCollectionViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            #region Indicator Collection

            DecoratedExpandableRecyclerView.SetItemTemplateSelector(new Parameters.IndicatorItemTemplateSelector(_itemTouchHelper.NotNull()));
            // The footer row gets a plain RecyclerViewHolder with no typed bindings of its own.
            DecoratedExpandableRecyclerView.SetFooterViewHolderCreator((itemView, context) => new RecyclerViewHolder(itemView, context));

            // FooterDataContext is set once to the whole view model. The callback's ReallyMoved
            // reads it back as IIndicatorCollectionViewModel to call Move, so a finished drop
            // reaches the view model only through this binding. IsEmptyCrutch is pushed from the
            // view into IsEmpty, which then drives the tooltip's visibility.
            bindingSet.BindExpandableItemsSource(DecoratedExpandableRecyclerView, vm => vm.Indicators)
                      .BindProperty(DecoratedExpandableRecyclerView, v => v.FooterDataContext, vm => vm, BindingMode.OneTime)
                      .BindProperty(DecoratedExpandableRecyclerView, v => v.IsEmptyCrutch, vm => vm.IsEmpty, BindingMode.OneWayToSource)
                      .BindVisibility(TooltipText, vm => vm.IsEmpty)
                      .BindProperty(_indicatorCollectionViewCallback, v => v.IsDragging, vm => vm.IsMoving, BindingMode.TwoWay)
                      .BindDataContext(ChartAlertsPanelView, vm => vm.AlertsPanelViewModel);

            #endregion
        }

        protected override void OnLayoutDestroy()
        {
            // The callback and helper are disposed before base teardown. The null checks cover a
            // layout that was never fully created.
            _indicatorCollectionViewCallback?.Dispose();
            _itemTouchHelper?.Dispose();
            base.OnLayoutDestroy();
        }

        public override void OnResume()
        {
            base.OnResume();
            // While this screen is in front, the activity window resizes for the soft keyboard.
            Activity?.Window?.SetSoftInputMode(SoftInput.AdjustResize);
        }

        public override void OnPause()
        {
            base.OnPause();
            // The window belongs to the activity, so leaving the screen switches it back to
            // AdjustPan for whatever is shown next.
            Activity?.Window?.SetSoftInputMode(SoftInput.AdjustPan);
        }

        protected override void Localize(View view)
        {
            // This text is only visible when IsEmpty is true.
            TooltipText.Text = LocalizedStrings.MobileStrings.TapPlusButtonToAddNewIndicatorToTheChart;
        }
    }
}
