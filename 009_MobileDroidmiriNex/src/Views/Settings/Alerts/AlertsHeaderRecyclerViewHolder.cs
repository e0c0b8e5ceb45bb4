/*
 * Recycler view holder for the alerts list header, which only shows localized column titles for
 * the email and push columns. It has no data binding of its own.
 */
using Android.Views;
using Android.Widget;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.LocalizedStrings;

namespace Mobile.Droid.miriNex.Views.Settings.Alerts
{
    public class AlertsHeaderRecyclerViewHolder : BaseRecyclerViewHolder<object>
    {
        public AlertsHeaderRecyclerViewHolder(View itemView, IAndroidBindingContext context) : base(itemView, context)
        {
        }

        /// <summary>
        /// Each access calls FindViewById again rather than caching the view.
        /// </summary>
        private TextView EmailTitleTextView => FindViewById<TextView>(Resource.Id.alertItem_emailGroup);

        private TextView PushTextView => FindViewById<TextView>(Resource.Id.alertItem_pushTextView);

        /// <summary>
        /// Runs the base localization first, then overwrites the two column labels with the current
        /// strings.
        /// </summary>
        protected override void Localize(View view)
        {
            base.Localize(view);

            EmailTitleTextView.Text = MobileStrings.EmailMax5Sym;
            PushTextView.Text = MobileStrings.Push;
        }
    }
}
