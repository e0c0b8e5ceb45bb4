/*
 * A bottom sheet that lists the report reasons in a recycler view, where each reason row handles
 * its own tap. The holder creator is set before the items source is bound. The toolbar has a fixed
 * title and an empty right view.
 */
using Android.Views;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Plugins.ReportPlugin;

namespace Mobile.Droid.miriNex.Views.Plugins.ReportPlugin
{
    /// <summary>
    /// The Report sheet, opened from a plugin sheet's more button: one row a reason; a tap on a row sends the report.
    /// </summary>
    public class PluginReportBottomSheetFragment : BaseBottomSheetFragment<IPluginReportBottomSheetViewModel>
    {
        protected override int LayoutId => Resource.Layout.PluginReportBottomSheetFragment;

        protected override View CreateToolbarTitleView() => MobileStrings.ReportContentToModerators.ToTextView(Context!);

        protected override View CreateToolbarRightView() => new View(Context);

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<IPluginReportBottomSheetViewModel>, IPluginReportBottomSheetViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // Set ahead of the items binding, so the first rows the list builds already use the
            // reason holder.
            ReasonsRecyclerView.SetViewHolderCreator((itemView, context) => new PluginReportReasonItemViewHolder(itemView, context));

            // The rows follow the view model's ReportReasonItems collection, one holder per
            // reason.
            bindingSet.BindItemsSource(ReasonsRecyclerView, vm => vm.ReportReasonItems);
        }

        private DecoratedRecyclerView ReasonsRecyclerView => FindViewById<DecoratedRecyclerView>(Resource.Id.plugin_report_reasons_list)!;
    }
}
