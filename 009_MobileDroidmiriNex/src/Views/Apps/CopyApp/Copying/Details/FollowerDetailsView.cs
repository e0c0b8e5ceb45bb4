/*
 * Binds the follower details screen's own controls to FollowerDetailsViewModel, after what the
 * tabbed base fragment binds. The warning button has fixed text, and its visibility and action
 * come from the view model. The default action button takes its title, visibility and command from
 * the view model.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.CopyApp.Copying.Details;

namespace Mobile.Droid.miriNex.Views.Apps.CopyApp.Copying.Details
{
    /// <summary>
    /// A follower's details page: the warning while its account cannot act on strategies, the tabs, the default action
    /// button and the other visible actions.
    /// </summary>
    public class FollowerDetailsView : BaseFullScreenTabbedFragment<FollowerDetailsViewModel>
    {
        protected override int LayoutId => Resource.Layout.follower_details_view;

        private Button WarningButton => FindViewById<Button>(Resource.Id.followerDetailsWarningButton);
        private Button DefaultActionButton => FindViewById<Button>(Resource.Id.followerDetailsDefaultActionButton);
        private ActionMenuItemsView ActionsView => FindViewById<ActionMenuItemsView>(Resource.Id.followerDetailsActionsView);

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<FollowerDetailsViewModel>, FollowerDetailsViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // Set in code and never bound, so this text does not change whatever the view model
            // holds.
            WarningButton.Text = MobileStrings.SendConfirmationLinkAgainToInteractWithStrategiesText;
            bindingSet.BindVisibility(WarningButton, vm => vm.IsWarningVisible)
                .BindClickAndEnability(WarningButton, vm => vm.ConfirmationRequiredForInteractWithStrategiesCommand)
                .BindText(DefaultActionButton, vm => vm.DefaultActionButtonTitle)
                .BindVisibility(DefaultActionButton, vm => vm.DefaultActionButtonVisible)
                .BindClickAndEnability(DefaultActionButton, vm => vm.DefaultActionButtonCommand)
                .BindProperty(ActionsView, v => v.ItemsSource, vm => vm.VisibleActionMenuItems)
                .BindVisibility(ActionsView, vm => vm.IsActionMenuButtonVisible);
        }
    }
}
