/*
 * Shows a row of date filters and, below them, the economic calendar rows for the chosen period.
 * All of these are plain text views built in code, with no list adapter. The filter row is built
 * once, when the layout is created, and a tap on a filter sets the view model's filter on the main
 * thread. The bound Items property rebuilds every calendar row whenever the view model's list
 * arrives. The error text is visible while the view model reports a failed load.
 */
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Domain.EconomicCalendar;
using Mobile.Domain.EconomicCalendar.TimeFilter;
using Mobile.Droid.miriNex.Extensions;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.News.Timeline;
using static Core.Tools.InfrastructureServices;

namespace Mobile.Droid.miriNex.Views.News
{
    /// <summary>
    /// A symbol's economic calendar: the periods to pick from, then the events of the period under their day's header; an
    /// event opens its details.
    /// </summary>
    public class NewsTimelineView : BaseFullScreenFragment<NewsTimelineViewModel>
    {
        /// <summary>
        /// The order of this array is the order in which the filter texts are added to the layout.
        /// The names are read once, when this type is first used, not each time a layout is
        /// created.
        /// </summary>
        private static readonly (DateTimeFilter Filter, string Name)[] Filters =
        [
            (DateTimeFilter.LastWeek, MobileStrings.LastWeek), (DateTimeFilter.Yesterday, MobileStrings.Yesterday),
            (DateTimeFilter.Today, MobileStrings.Today), (DateTimeFilter.Tomorrow, MobileStrings.Tomorrow),
            (DateTimeFilter.ThisWeek, MobileStrings.ThisWeek), (DateTimeFilter.NextWeek, MobileStrings.NextWeek),
        ];

        protected override int LayoutId => Resource.Layout.news_timeline_view;

        private LinearLayout FiltersLayout => FindViewById<LinearLayout>(Resource.Id.newsTimelineFilters);
        private LinearLayout ItemsLayout => FindViewById<LinearLayout>(Resource.Id.newsTimelineItems);
        private TextView ErrorTextView => FindViewById<TextView>(Resource.Id.newsTimelineErrorTextView);

        public IReadOnlyList<IEconomicCalendarItemInfo> Items
        {
            get => null;
            set
            {
                // Each assignment clears and recreates all rows, so the screen always shows
                // exactly the given list. A null list is treated as empty and leaves no rows.
                ItemsLayout.RemoveAllViews();
                foreach (var item in value ?? [])
                {
                    var row = new TextView(Context);
                    // An event row shows local hour and minute, currency and name; for example, an
                    // event at 12:30 UTC seen at UTC+2 reads "14:30 EUR" followed by its name. A
                    // group row shows its day as a long date in the current culture, and any other
                    // item kind gets an empty row.
                    if (item is IEconomicEventInfo info)
                    {
                        row.Text = $"{info.UtcDateTime.ToLocalTime():HH:mm} {info.Currency} {info.Name}";
                        // The handler captures this row's own event, and the call is dispatched to
                        // the main thread tagged with this view's name.
                        row.Click += (_, _) => MainThreadDispatcher.ExecuteAsync(() => DataContext.ShowDetails(info), nameof(NewsTimelineView));
                    }
                    else if (item is IEconomicEventGroupInfo group)
                    {
                        row.Text = group.DateUserTime.ToString("D");
                    }
                    ItemsLayout.AddView(row);
                }
            }
        }

        protected override void OnLayoutCreated()
        {
            base.OnLayoutCreated();

            foreach (var (filter, name) in Filters)
            {
                var filterView = new TextView(Context) { Text = name };
                // Each handler captures its own tuple's filter, so a tap sets exactly that period
                // on the view model.
                filterView.Click += (_, _) => MainThreadDispatcher.ExecuteAsync(() => DataContext.Filter = filter, nameof(NewsTimelineView));
                FiltersLayout.AddView(filterView);
            }
        }

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<NewsTimelineViewModel>, NewsTimelineViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // Items is pushed from the view model into the setter above, and the error text's
            // visibility follows the failure flag.
            bindingSet.BindProperty(this, v => v.Items, vm => vm.Items)
                .BindVisibility(ErrorTextView, vm => vm.IsLoadingFailed);
        }

        protected override void Localize(View view)
        {
            base.Localize(view);

            ErrorTextView.Text = MobileStrings.Error;
        }
    }
}
