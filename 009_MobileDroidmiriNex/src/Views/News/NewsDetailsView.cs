/*
 * Shows an economic event's details by binding six text views to the same EventInfo. Each binding
 * has its own converter that tolerates a null event. The three result lines share FormatResult,
 * which joins a localized title with the value and unit, or with a dash.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.News.Details;

namespace Mobile.Droid.miriNex.Views.News
{
    /// <summary>
    /// An economic event's page: its currency and time, the actual, consensus and previous results and the description.
    /// </summary>
    public class NewsDetailsView : BaseFullScreenFragment<NewsDetailsViewModel>
    {
        protected override int LayoutId => Resource.Layout.news_details_view;

        private TextView CurrencyTextView => FindViewById<TextView>(Resource.Id.newsDetailsCurrencyTextView);
        private TextView TimeTextView => FindViewById<TextView>(Resource.Id.newsDetailsTimeTextView);
        private TextView ActualTextView => FindViewById<TextView>(Resource.Id.newsDetailsActualTextView);
        private TextView ConsensusTextView => FindViewById<TextView>(Resource.Id.newsDetailsConsensusTextView);
        private TextView PreviousTextView => FindViewById<TextView>(Resource.Id.newsDetailsPreviousTextView);
        private TextView DescriptionTextView => FindViewById<TextView>(Resource.Id.newsDetailsDescriptionTextView);

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<NewsDetailsViewModel>, NewsDetailsViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // Every converter uses ?. or a null check, so while EventInfo is null the fields get
            // no text rather than failing; the result lines then show their title and a dash. The
            // currency reads as Currency (CountryCode). The time is converted from UTC to the
            // device's local zone and shown in the current culture's short g pattern.
            bindingSet.BindText(CurrencyTextView, vm => vm.EventInfo, e => e == null ? null : $"{e.Currency} ({e.CountryCode})")
                .BindText(TimeTextView, vm => vm.EventInfo, e => e?.UtcDateTime.ToLocalTime().ToString("g"))
                .BindText(ActualTextView, vm => vm.EventInfo, e => FormatResult(MobileStrings.Actual, e?.ActualResult, e?.Unit))
                .BindText(ConsensusTextView, vm => vm.EventInfo, e => FormatResult(MobileStrings.Consensus, e?.ConsensusResult, e?.Unit))
                .BindText(PreviousTextView, vm => vm.EventInfo, e => FormatResult(MobileStrings.Previous, e?.PreviousResult, e?.Unit))
                .BindText(DescriptionTextView, vm => vm.EventInfo, e => e?.Description);
        }

        /// <summary>
        /// "Actual: 1.8%"; a result not known yet (an event still to come) shows a dash, without its unit.
        /// </summary>
        private static string FormatResult(string title, decimal? value, string unit) => $"{title}: {(value.HasValue ? $"{value}{unit}" : "—")}";
    }
}
