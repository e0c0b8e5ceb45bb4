/*
 * A row holder for one report reason. It binds the reason's title into a single text view and
 * routes a tap on that same text view to the reason's send command.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Tools.Extensions;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.ViewModels.Plugins.ReportPlugin;

namespace Mobile.Droid.miriNex.Views.Plugins.ReportPlugin
{
    /// <summary>
    /// One reason of the Report sheet: its title; a tap sends the report with that reason.
    /// </summary>
    public class PluginReportReasonItemViewHolder : BaseRecyclerViewHolder<IPluginReportReasonListItemViewModel>
    {
        public PluginReportReasonItemViewHolder(View itemView, IAndroidBindingContext context)
            : base(itemView, context)
        {
        }

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<IPluginReportReasonListItemViewModel>, IPluginReportReasonListItemViewModel> bindingSet)
        {
            // Text and click share one view, so the tap area is that text view's bounds; the row's
            // root view gets no click binding.
            bindingSet.BindText(ReasonTextView, vm => vm.Title)
                .BindClick(ReasonTextView, vm => vm.SendReportCommand);
        }

        private TextView ReasonTextView => ItemView.FindViewById<TextView>(Resource.Id.plugin_report_reason_textview).NotNull();
    }
}
