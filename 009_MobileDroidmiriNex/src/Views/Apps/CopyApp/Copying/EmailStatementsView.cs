/*
 * Shows the followers' e-mail statement settings as a vertical list of check-box tree groups, with
 * a progress bar while the view model loads. CreateBindings first installs a factory that turns
 * each group item into a CheckBoxTreeGroupView. It then binds ItemsSource one way to the view
 * model's Groups, so the list follows the view model and never writes back to it.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.CheckBoxTree;
using Mobile.ViewModels.Apps.CopyApp.Copying.EmailStatements;
using Mobile.ViewModels.Controls.CheckBoxTree;

namespace Mobile.Droid.miriNex.Views.Apps.CopyApp.Copying
{
    /// <summary>
    /// The e-mail statements page: a group of followers each (active, stopped), a statements switch per follower, and a
    /// progress bar while the followers load.
    /// </summary>
    public class EmailStatementsView : BaseFullScreenFragment<IEmailStatementsViewModel>
    {
        protected override int LayoutId => Resource.Layout.email_statements_view;

        private ProgressBar ProgressBar => FindViewById<ProgressBar>(Resource.Id.emailStatementsProgressBar);
        private VerticalItemsControl GroupsItemsControl => FindViewById<VerticalItemsControl>(Resource.Id.emailStatementsGroupsItemsControl);

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<IEmailStatementsViewModel>, IEmailStatementsViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // The factory is set before ItemsSource is bound, so every group that arrives is built
            // by it. The cast throws for an item that is not an ICheckBoxTreeGroupViewModel.
            GroupsItemsControl.SetViewFactory((group, context) => new CheckBoxTreeGroupView(context) { DataContext = (ICheckBoxTreeGroupViewModel)group });
            bindingSet.BindVisibility(ProgressBar, vm => vm.IsLoading)
                .BindProperty(GroupsItemsControl, v => v.ItemsSource, vm => vm.Groups, bindMode: BindingMode.OneWay);
        }
    }
}
