/*
 * Shows the events feed as a recycler list whose row layout is chosen per item by
 * BlotterItemTemplateSelector. The rest of the screen is driven by bindings: the list, progress,
 * loading-more, empty and error views show or hide from view-model flags. The retry and
 * show-new-events buttons run view-model commands. The index of the last shown row flows only from
 * the view to the view model. Static texts are set once in Localize.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.Droid.miriNex.Views.Main;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.Blotter;

namespace Mobile.Droid.miriNex.Views.Blotter
{
    /// <summary>
    /// The events feed: the blotter items (newest first), a spinner while the first page loads, a note
    /// while older events load, the error with a retry button, and a button that scrolls to new events.
    /// The last row shown is written back to the view model, which loads older events near the end.
    /// </summary>
    public class BlotterAppView : LastShownItemFullScreenFragment<BlotterAppViewModel>
    {
        protected override int LayoutId => Resource.Layout.blotter_app_view;

        private DecoratedRecyclerView RecyclerView => FindViewById<DecoratedRecyclerView>(Resource.Id.blotterRecyclerView);
        /// <summary>
        /// Gives the base LastShownItemFullScreenFragment the list whose shown rows it tracks.
        /// </summary>
        protected override AndroidX.RecyclerView.Widget.RecyclerView ItemsRecyclerView => RecyclerView;
        private SmallProgressBar ProgressBar => FindViewById<SmallProgressBar>(Resource.Id.blotterProgressBar);
        private TextView LoadingMoreTextView => FindViewById<TextView>(Resource.Id.blotterLoadingMoreTextView);
        private TextView NoEventsTextView => FindViewById<TextView>(Resource.Id.blotterNoEventsTextView);
        private TextView ErrorTextView => FindViewById<TextView>(Resource.Id.blotterErrorTextView);
        private Button RetryButton => FindViewById<Button>(Resource.Id.blotterRetryButton);
        private ImageButton ShowNewEventsButton => FindViewById<ImageButton>(Resource.Id.blotterShowNewEventsButton);

        protected override void OnLayoutCreated()
        {
            base.OnLayoutCreated();

            // Set once the layout exists, so each item can be given a row layout and holder that
            // match its kind.
            RecyclerView.SetItemTemplateSelector(new BlotterItemTemplateSelector());
        }

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<BlotterAppViewModel>, BlotterAppViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // The error text and the retry button share one converter, so both are gone when
            // ErrorMessage is null or empty and both appear together otherwise. The OneWayToSource
            // binding only writes the view's LastShownItemIndex into the view model and never
            // reads it back.
            bindingSet.BindItemsSource(RecyclerView, vm => vm.Items)
                .BindVisibility(RecyclerView, vm => vm.AreItemsVisible)
                .BindVisibility(ProgressBar, vm => vm.LoadingStatusViewModel.IsLoading)
                .BindVisibility(LoadingMoreTextView, vm => vm.LoadingMoreViewModel.IsVisible)
                .BindVisibility(NoEventsTextView, vm => vm.IsNoEventsFoundTextVisible)
                .BindText(ErrorTextView, vm => vm.ErrorViewModel.ErrorMessage)
                .BindVisibility(ErrorTextView, vm => vm.ErrorViewModel.ErrorMessage, NullOrEmptyStringToGoneOtherwiseVisibleConverter.Instance)
                .BindVisibility(RetryButton, vm => vm.ErrorViewModel.ErrorMessage, NullOrEmptyStringToGoneOtherwiseVisibleConverter.Instance)
                .BindClickAndEnability(RetryButton, vm => vm.RetryCommand)
                .BindVisibility(ShowNewEventsButton, vm => vm.HasNewEventsViewModel.Value)
                .BindClickAndEnability(ShowNewEventsButton, vm => vm.ShowNewEventsCommand)
                .BindProperty(this, v => v.LastShownItemIndex, vm => vm.LastShownItemIndex, BindingMode.OneWayToSource);
        }

        /// <summary>
        /// These texts do not change with the data, so they are set here instead of being bound.
        /// </summary>
        protected override void Localize(View view)
        {
            base.Localize(view);

            LoadingMoreTextView.Text = MobileStrings.LoadingMoreEvents;
            NoEventsTextView.Text = MobileStrings.EmptyStateBasic;
            RetryButton.Text = MobileStrings.Retry;
        }
    }
}
